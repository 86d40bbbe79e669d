/*
 * Writes jobs and job items to SQL Server with parameterised commands on
 * Connection.CurrentInstance. Each Save inserts when ID is 0 and stores the new identity back on
 * the object; otherwise it updates the existing row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SydeNo.Database.SQLServer
{
	public class Job : SydeNo.Database.Job
	{
		
		public override void Save(SydeNo.Iterating.Job job)
		{
			if (job.ID != 0)
			{
				this.Update(job);
			}
			else
			{
				// The insert and SELECT @@IDENTITY run as one batch, so ExecuteScalar returns the
				// new row's id. If anything fails, the error is logged and job.ID stays 0.
				string sql= @"
Insert into JOB ( [NAME], [TIMECREATED], [STATUS] ) values  ( @NAME, @TIMECREATED, @STATUS)
SELECT @@IDENTITY
";
				try
				{
					SqlCommand cm = new SqlCommand(sql, Connection.CurrentInstance);
					cm.Parameters.Add("@NAME", SqlDbType.VarChar).Value = job.Name;
					cm.Parameters.Add("@STATUS", SqlDbType.VarChar).Value = job.Status;
					cm.Parameters.Add("@TIMECREATED", SqlDbType.DateTime).Value = job.TimeCreated;
		
					object o= cm.ExecuteScalar();			
					job.ID = long.Parse(o.ToString());
				}
				catch(Exception ex)
				{
					Log.Add(sql, ex);
				}
			}
		}

		public void Update(SydeNo.Iterating.Job job)
		{
			// TIMECREATED is written only at insert; updates change only the name and status.
			string sql= @"
Update JOB set [NAME] = @NAME, [STATUS] =@STATUS where ID =@ID
";
			try
			{
				SqlCommand cm = new SqlCommand(sql, Connection.CurrentInstance);
				cm.Parameters.Add("@NAME", SqlDbType.VarChar).Value = job.Name;
				cm.Parameters.Add("@STATUS", SqlDbType.VarChar).Value = job.Status;
				cm.Parameters.Add("@ID", SqlDbType.BigInt).Value = job.ID;

				cm.ExecuteNonQuery();			
			}
			catch(Exception ex)
			{
				Log.Add(sql, ex);
			}
		}

        /// <summary>
        /// Applies the same insert-or-update rule as for jobs, here to JOBITEMS.
        /// </summary>
        public override void Save(SydeNo.Iterating.JobItem item)
		{
            if (item.ID != 0)
            {
                this.Update(item);
            }
            else
            {
                string sql = @"
Insert into JOBITEMS ( 	[JOBID], [MESSAGEID], [STATUS] ) values  (	@JOBID, @MESSAGEID, @STATUS)
SELECT @@IDENTITY
";
                try
                {
                    SqlCommand cm = new SqlCommand(sql, Connection.CurrentInstance);
                    cm.Parameters.Add("@JOBID", SqlDbType.BigInt).Value = item.JobID;
                    cm.Parameters.Add("@MESSAGEID", SqlDbType.BigInt).Value = item.MessageID;
                    // CurrentStatus is stored as an int column; the base class's queue queries
                    // select the rows whose status is 0.
                    cm.Parameters.Add("@STATUS", SqlDbType.Int).Value = item.CurrentStatus;

                    object o = cm.ExecuteScalar();
                    item.ID = long.Parse(o.ToString());
                }
                catch (Exception ex)
                {
                    Log.Add(sql, ex);
                }
            }
        }

		public void Update(SydeNo.Iterating.JobItem jobitem)
		{
			// Only an item's status changes after insert; its job and message links stay fixed.
			string sql = @"UPDATE JOBITEMS SET [STATUS]=@STATUS where ID =@ID";
			try
			{
				SqlCommand cm = new SqlCommand(sql, Connection.CurrentInstance);
				cm.Parameters.Add("@STATUS", SqlDbType.Int).Value = jobitem.CurrentStatus;
				cm.Parameters.Add("@ID", SqlDbType.BigInt).Value = jobitem.ID;
				cm.ExecuteNonQuery();			
			}
			catch(Exception ex)
			{
				Log.Add(sql, ex);
			}
		}                

    }
}
