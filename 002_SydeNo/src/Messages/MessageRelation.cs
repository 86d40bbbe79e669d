/*
 * Holds a message-to-parent link with an optional category and writes it through the database
 * layer's MessageRelation.
 */
namespace SydeNo.Messages
{
	public class MessageRelation
	{
		
		/// <summary>
		/// long ID in Database table, user transparent.
		/// </summary>
		public long ID = 0; 
		/// <summary>
		/// Each message should be a Unique long ID
		/// </summary>
		public long MessageID = 0;
		/// <summary>
		/// A message may have a Parent. 
		/// </summary>
		public long ParentID = 0;
		/// <summary>
		/// A Container can comments, remarks or define a sub category users have defined before
		/// </summary>
		public long CategoryID = 0;

		/// <summary>
		/// Save an instance to database
		/// </summary>
		public void Save()
		{
			// Only MessageID, ParentID and CategoryID are copied. This object's ID is neither sent
			// nor updated by the save.
			SydeNo.Database.MessageRelation d = new SydeNo.Database.MessageRelation ();
			d.MessageID = this.MessageID;
			d.ParentID = this.ParentID;
			d.CategoryID = this.CategoryID;
			d.Save();			
		}
	}
}
