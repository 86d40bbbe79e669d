/*
 * Base for dashboard checks: Check sets Status and Result, and ToString reports them as a pass or
 * fail line.
 */
namespace Dashboard
{
	public class CheckItemBase
	{
		public string Name = "";
		public bool Status = false;
		public string Result = "";

		public virtual void Check()
		{
		}
		override public string ToString()
		{
			if (this.Status)
				return  string.Format("Checking {0}: pass. {1} ",this.Name,this.Result);
			else 
				return string.Format("Checking {0}: fail. {1} [Error Message] ",this.Name,this.Result);
		}

	}
}
