/*
 * Reads and deletes jobs, their queued items and related message rows through the shared
 * ConnectionBase, and builds the tables the job screens show. Create picks a subclass for the
 * configured database so the virtual Save overloads have a concrete implementation; the query and
 * delete helpers here run as plain SQL on either database. Items with status 0 are the pending
 * queue: Count counts them and DeQueue reads the first one. Message trees come from
 * MESSAGERELATION, whose PARRENTID links a message to its parent, with 0 marking top-level items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using SydeNo.Database.Access;
using SydeNo.Database.SQLServer;

using SydeNo.Iterating;

namespace SydeNo.Database
{
	public class Job
	{
		public long ID ;
		public string Name;
		public string Status;
		public DateTime TimeCreated;
		
		internal Job(){}

		#region Factory
		/// <summary>
		/// Any other database type falls back to this base class, whose Save overloads throw.
		/// </summary>
		public static Job Create()
		{
			if (ConnectionBase.SettingCurrentDatabaseType == DatabaseType.Access)
				return new Access.Job();
			else if (ConnectionBase.SettingCurrentDatabaseType == DatabaseType.SQLServer)
				return new SQLServer.Job();
			else
				return new Job();
		}

		#endregion

		#region Enqueue & dequeue		

		public virtual void Save(SydeNo.Iterating.Job job)
		{
			throw new Exception("Not implemented");
		}

		public virtual void Save(JobItem jobitem)
		{
			throw new Exception("Not implemented");
		}

		/// <summary>
		/// Order matters here. Message ids are read from JOBITEMS before any rows are removed, then
		/// each message and its direct children are deleted, and the job row goes last.
		/// </summary>
		public void Delete(long id)
		{
			List<long> messageids = GetMessageID(id);
			foreach (long messageid in messageids)
			{
				DeleteCascade(messageid);
			}

			string sql = "DELETE FROM JOB WHERE ID=" + id.ToString();
			ConnectionBase.Instance.Execute(sql);
		}

		public List<long> GetMessageID(long theJobID)
		{
			List<long> list = new List<long>();

			string sql = "SELECT MESSAGEID FROM JOBITEMS WHERE JOBID=" + theJobID.ToString();
			System.Data.DataSet ds = ConnectionBase.Instance.Query(sql);
			// No result set, no table or no rows all give an empty list.
			if (ds == null) return list;
			if (ds.Tables.Count==0) return list;
			if (ds.Tables[0].Rows.Count==0) return list;
			
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				long id = long.Parse(ds.Tables[0].Rows[i][0].ToString());
				list.Add(id);
			}
			return list;
		}

		public static int Count(long id)
		{
			try
			{
				// A null result, an unparsable value or any query error gives 0.
				string sql= "Select count(ID) FROM JOBITEMS WHERE [STATUS] =0 AND JOBID=" + id.ToString();
				object o = ConnectionBase.Instance.ExecuteScalar(sql);
				if (o == null) return 0;
				return int.Parse(o.ToString());
			}
			catch(Exception ex)
			{
				Log.Add(ex);
				return 0;
			}
		}
		#endregion

		#region Job

		public void DisableAll()
		{
			string sql = "UPDATE JOB SET [STATUS]='Disabled'";
			ConnectionBase.Instance.Execute(sql);
		}

		public List<SydeNo.Iterating.Job> List()
		{
			List<SydeNo.Iterating.Job> list = new List<SydeNo.Iterating.Job>();
			try
			{
				SydeNo.Iterating.Job job;				
				string sql = "select [ID], [NAME],[TIMECREATED],[STATUS] FROM JOB";
				System.Data.DataSet ds = ConnectionBase.Instance.Query(sql);
				if (ds == null) return list;
				if (ds.Tables.Count==0) return list;
				if (ds.Tables[0].Rows.Count==0) return list;

				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					// Load expects the columns in this select's order: ID, NAME, TIMECREATED,
					// STATUS.
					job = this.Load(ds.Tables[0].Rows[i]);
					list.Add(job);
				}	
			}
			catch(Exception ex)
			{
				Log.Add(ex);
			}
			return list;
		}

		private SydeNo.Iterating.Job Load(System.Data.DataSet result)
		{
			SydeNo.Iterating.Job job = new SydeNo.Iterating.Job();
			if (result == null) return job;
			if (result.Tables.Count==0) return job;
			if (result.Tables[0].Rows.Count==0) return job;
			job = Load(result.Tables[0].Rows[0]);
			return job;
		}
        
		/// <summary>
		/// A failed cast is logged and the partly filled job is still returned, so ID or other
		/// fields may keep their defaults.
		/// </summary>
		private SydeNo.Iterating.Job Load(System.Data.DataRow row)
		{
			SydeNo.Iterating.Job job = new SydeNo.Iterating.Job();
			try
			{
				job.ID =  long.Parse(row[0].ToString());
				job.Name = (string)row[1];
				job.TimeCreated = (DateTime)row[2];
				job.Status = (string)row[3];				
			}
			catch(Exception ex)
			{
				Log.Add(ex);
			}
			return job;
		}
        

		#endregion

		public long ExistJobItem(long jobid, long messageid)
		{			
			try
			{
				string sql = "SELECT ID FROM JOBITEMS WHERE MESSAGEID=" + messageid.ToString() + " AND JOBID=" + jobid.ToString();
				object o = ConnectionBase.Instance.ExecuteScalar(sql);
				if (o == null) return 0;
				return long.Parse(o.ToString());			
			}
			catch(Exception ex)
			{
				Log.Add(ex);
			}
			return 0;						
		}

		public void DeleteJobItem(long id)
		{
			string sql = "DELETE FROM JOBITEMS WHERE ID=" + id.ToString();                       
			ConnectionBase.Instance.Execute(sql);
		}

		public void DeleteBy(long theMessageID)
		{
			string sql = "DELETE FROM JOBITEMS WHERE MESSAGEID=" + theMessageID.ToString();                       
			ConnectionBase.Instance.Execute(sql);
            // JOBITEMS rows for the message are removed before the MESSAGE row itself.
            sql = "DELETE FROM MESSAGE WHERE ID=" + theMessageID.ToString();
            ConnectionBase.Instance.Execute(sql);            
		}


		/// <summary>
		/// Removes the message and only its direct children; deeper descendants, which ChildrenList
		/// would include, stay.
		/// </summary>
		public void DeleteCascade(long theMessageID)
		{
			List<long> children = GetChildren(theMessageID);
			foreach (long child in children)
			{
				DeleteBy(child);
			}
            DeleteBy(theMessageID);
		}

		public  List<long> GetChildren(long theMessageID)
		{
			List<long> list = new List<long>();

			string sql = "SELECT MESSAGEID FROM MESSAGERELATION WHERE PARRENTID=" + theMessageID.ToString();
			System.Data.DataSet ds = ConnectionBase.Instance.Query(sql);
			if (ds == null) return list;
			if (ds.Tables.Count==0) return list;
			if (ds.Tables[0].Rows.Count==0) return list;
			
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				long id = long.Parse(ds.Tables[0].Rows[i][0].ToString());
				list.Add(id);
			}
			return list;
		}
        
		/// <summary>
		/// Recurses over a snapshot of the direct children, so appending grandchildren does not
		/// disturb the loop. If 1 has children 2 and 3, and 2 has child 4, the result is 2, 3, 4.
		/// </summary>
		public  List<long> ChildrenList(long id)
		{
			List<long> list = GetChildren(id);
			foreach (long child in list.ToArray())
			{
				list.AddRange(ChildrenList(child));
			}
			return list;
		}

		/// <summary>
		/// Returns a JobItem with ID 0 when nothing is pending or the query fails. The row's status
		/// is not changed here, so a caller must save a new status or the same item comes back next
		/// time.
		/// </summary>
		public  JobItem DeQueue(long jobid)
		{
            JobItem o = new JobItem();
			try
			{
				string sql = @"
SELECT TOP 1 ID, MESSAGEID FROM JOBITEMS WHERE [STATUS]=0 AND JOBID=" + jobid.ToString();
				DataSet ds = ConnectionBase.Instance.Query(sql);
				if (ds.Tables.Count==0) return o;
				if (ds.Tables[0].Rows.Count==0) return o;
				o.ID = long.Parse(ds.Tables[0].Rows[0][0].ToString());
				o.MessageID = long.Parse(ds.Tables[0].Rows[0][1].ToString());
				o.JobID = jobid;
				o.CurrentStatus = SydeNo.Iterating.Status.Waiting;				 
				return o;
			}
			catch(Exception ex)
			{
				Log.Add(ex, "Deque");
			}
			return o;
		}

		#region GUI

		public static DataTable ShowList()
		{
			DataTable dt = new DataTable();

			try
			{
				// The left join keeps jobs that have no top-level items, showing each of them once
				// with empty item columns.
				string sql = @"
SELECT JOB.ID, [STATUS] AS [Enable], TIMECREATED AS [Created], JOB.[NAME] as [Job Name], A.[ID] AS [Item#], A.[Line Item],A.[Item Time] as [Time], A.[Item Status] as [Status]  
FROM JOB LEFT JOIN  
(
SELECT JOBID, JOBITEMS.ID, LOGICALPATH AS [Line Item], LASTACCESSTIME AS [Item Time], MESSAGE.STATUS as [Item Status]
FROM MESSAGE inner join JOBITEMS ON MESSAGE.ID = JOBITEMS.MESSAGEID
WHERE MESSAGE.ID IN 
   (
   SELECT DISTINCT MESSAGEID FROM MESSAGERELATION WHERE PARRENTID = 0
   )
) AS A ON JOB.ID = A.JOBID";
				DataSet ds = ConnectionBase.Instance.Query(sql); 
				if (ds.Tables.Count >=1)  return ds.Tables[0];
			}
			catch(Exception ex)
			{
				Log.Add(ex);
			}
			
			return dt;
		}

		public static DataTable JobItemList(long jobid)
		{
			DataTable dt = new DataTable();

			try
			{
				// Lists at most 1000 top-level messages of one job.
				string sql = @"
SELECT TOP 1000 MESSAGE.ID, LOGICALPATH AS [Path], LASTACCESSTIME AS [Added Time] 
FROM MESSAGE inner join JOBITEMS ON MESSAGE.ID = JOBITEMS.MESSAGEID
WHERE MESSAGE.ID IN 
(
SELECT DISTINCT MESSAGEID FROM MESSAGERELATION WHERE PARRENTID = 0
)
AND JOBID = " + jobid.ToString();

				DataSet ds = ConnectionBase.Instance.Query(sql); 
				if (ds.Tables.Count >=1)  return ds.Tables[0];
			}
			catch(Exception ex)
			{
				Log.Add(ex);
			}
			
			return dt;
		}
		#endregion
	}
}
