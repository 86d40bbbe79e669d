/*
 * Answers category questions about messages by delegating to the database layer's Filter.
 */
using System.Data;
using System.Collections.Generic;
using SydeNo.Database;

namespace SydeNo.Messages
{
	/// <summary>
	/// Summary description for Filter.
	/// </summary>
	public class Filter
	{

		/// <summary>
		/// Check the existance of the Message in the Category
		/// </summary>
		/// <param name="oneMessage"></param>
		/// <param name="category"></param>
		/// <returns>true means hit, false means not exist</returns>
		public static bool Exist( MessageBase oneMessage , RelationCategory category)
		{
			// Matching uses the message's HashCode, not its ID, within the given category's ID.
			return SydeNo.Database.Filter.Found(oneMessage.HashCode, category.ID);
		}

		/// <summary>
		/// Return all msg ID within any RDO category
		/// </summary>
		/// <returns></returns>
		public static List<long> AllRDO()
		{
			DataSet ds = SydeNo.Database.Filter.RDOList();
			List<long> msgList = new List<long>();
			// No result table gives an empty list. Otherwise the first column of every row is
			// parsed as a long, so a null value there throws FormatException.
			if (ds.Tables.Count == 0) return msgList;

			for (int i =0; i<ds.Tables[0].Rows.Count; i++)
			{
				long MsgID = long.Parse(ds.Tables[0].Rows[i][0].ToString());
				msgList.Add (MsgID);
			}
			return msgList;
		}
	}
}
