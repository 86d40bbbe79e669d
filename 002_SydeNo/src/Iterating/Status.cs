namespace SydeNo.Iterating
{
	/// <summary>
	/// Status of a job item, stored as a number in JOBITEMS.STATUS: 0 is pending, 1 running.
	/// </summary>
	public enum Status
	{
		Waiting = 0,
		Running = 1,
		Finished,
		Existed,
		Error
	}
}
