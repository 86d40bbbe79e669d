/*
 * Writes jobs and job items to Access with OleDb commands on Connection.CurrentInstance. Each Save
 * inserts when ID is 0 and reads the new ID back as the largest in the table, as Access.Message
 * does; otherwise it updates the existing row.
 */
using System;
using System.Data.OleDb;

namespace SydeNo.Database.Access
{
	public class Job : SydeNo.Database.Job
	{
		public override void Save(SydeNo.Iterating.Job job)
		{
			// OleDb binds parameters by position, so the Add calls follow the placeholders.
			string sql = job.ID != 0
				? "Update JOB set [NAME] = @NAME, [STATUS] = @STATUS where ID = @ID"
				: "Insert into JOB ( [NAME], [STATUS], [TIMECREATED] ) values ( @NAME, @STATUS, @TIMECREATED )";
			try
			{
				OleDbCommand cm = new OleDbCommand(sql, Connection.CurrentInstance);
				cm.Parameters.Add("@NAME", OleDbType.VarWChar).Value = job.Name;
				cm.Parameters.Add("@STATUS", OleDbType.VarWChar).Value = job.Status;
				if (job.ID != 0)
				{
					cm.Parameters.Add("@ID", OleDbType.Integer).Value = job.ID;
					cm.ExecuteNonQuery();
					return;
				}
				cm.Parameters.Add("@TIMECREATED", OleDbType.Date).Value = job.TimeCreated;
				cm.ExecuteNonQuery();
				sql = "SELECT MAX(ID) FROM JOB";
				job.ID = long.Parse(new OleDbCommand(sql, Connection.CurrentInstance).ExecuteScalar().ToString());
			}
			catch (Exception ex)
			{
				Log.Add(sql, ex);
			}
		}

		/// <summary>
		/// Only an item's status changes after insert, as in SQLServer.Job.
		/// </summary>
		public override void Save(SydeNo.Iterating.JobItem item)
		{
			string sql = item.ID != 0
				? "UPDATE JOBITEMS SET [STATUS] = @STATUS where ID = @ID"
				: "Insert into JOBITEMS ( [STATUS], [JOBID], [MESSAGEID] ) values ( @STATUS, @JOBID, @MESSAGEID )";
			try
			{
				OleDbCommand cm = new OleDbCommand(sql, Connection.CurrentInstance);
				cm.Parameters.Add("@STATUS", OleDbType.Integer).Value = (int)item.CurrentStatus;
				if (item.ID != 0)
				{
					cm.Parameters.Add("@ID", OleDbType.Integer).Value = item.ID;
					cm.ExecuteNonQuery();
					return;
				}
				cm.Parameters.Add("@JOBID", OleDbType.Integer).Value = item.JobID;
				cm.Parameters.Add("@MESSAGEID", OleDbType.Integer).Value = item.MessageID;
				cm.ExecuteNonQuery();
				sql = "SELECT MAX(ID) FROM JOBITEMS";
				item.ID = long.Parse(new OleDbCommand(sql, Connection.CurrentInstance).ExecuteScalar().ToString());
			}
			catch (Exception ex)
			{
				Log.Add(sql, ex);
			}
		}
	}
}
