/*
 * Stores a named relation category and reads back the ID of the new row.
 */
namespace SydeNo.Database
{
	public class RelationCategory
	{
		public long ID = 0;	
		public string Name;

		/// <summary>
		/// Save an instance into database
		/// </summary>
		public void Save()
		{
			try 
			{
				string SQL = string.Format( @"Insert into RELATIONCATEGORY
([NAME]) values  ('{0}')",(this.Name ?? "").Replace("'", "''"));			
				ConnectionBase.Instance.Execute (SQL);

				// The row with the highest ID is taken as the one just inserted. On any failure
				// the error is logged and ID keeps its old value.
				SQL = "SELECT MAX(ID) FROM RELATIONCATEGORY";
				object result = ConnectionBase.Instance.ExecuteScalar(SQL);
				this.ID = long.Parse(result.ToString());
				
			}
			catch(System.Exception ex) {Log.Add(ex);}
		}		
	}
}
