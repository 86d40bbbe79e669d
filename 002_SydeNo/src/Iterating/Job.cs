/*
 * A job with its queued items, and the static mapping from status text to Status. Storage goes
 * through SydeNo.Database.Job.Create(). GetEnabledJob makes sure a job to work on exists, and
 * Enable keeps one job enabled by disabling all others first.
 */
using System;
using System.Collections.Generic;
using SydeNo.Database;

namespace SydeNo.Iterating
{
    public class Job
    {
        public long ID;
        public string Name;
        public DateTime TimeCreated;
        public string Status = "Enabled";
        public List<JobItem> JobItems = new List<JobItem>();
        public static string DefaultJobName = "My first task";
        /// <summary>
        /// Returns the first job whose trimmed status is "Enabled". Failing that, it enables the
        /// job named DefaultJobName. Failing that, it creates and saves a new default job.
        /// </summary>
        public static Job GetEnabledJob()
        {

            List<Job> Jobs = SydeNo.Database.Job.Create().List();
            //Take the enable one
            foreach (Job job in Jobs)
            {
                if (job.Status.Trim() == "Enabled")
                    return job;
            }
            //Take the default one
            foreach (Job job in Jobs)
            {
                if (job.Name == DefaultJobName)
                {
                    // Enable disables every job in the store before saving this one, so this job
                    // ends up the only enabled one.
                    job.Enable();
                    return job;
                }
            }

            //Create one
            return Job.CreateDefaultJob();
        }

        /// <summary>
        /// Saves a new enabled job named DefaultJobName. It does not call DisableAll, unlike
        /// Enable.
        /// </summary>
        public static Job CreateDefaultJob()
        {
            Job Result = new Job();
            Result.Name = DefaultJobName;
            Result.TimeCreated = DateTime.Now;
            Result.Status = "Enabled";
            Result.Save();
            return Result;
        }

        public void Save()
        {
            SydeNo.Database.Job.Create().Save(this);
        }
        public JobItem Dequeue()
        {
            return SydeNo.Database.Job.Create().DeQueue(this.ID);
           
        }
        public void Delete()
        {
            SydeNo.Database.Job.Create().Delete(this.ID);
            
        }
        public static void Delete(long id)
        {
            SydeNo.Database.Job.Create().Delete(id);
        }
        /// <summary>
        /// DisableAll runs first so that the Save after it leaves only this job enabled.
        /// </summary>
        public void Enable()
        {
            this.DisableAll();
            this.Status = "Enabled";
            this.Save(); 
        }
        public void DisableAll()
        {
            SydeNo.Database.Job.Create().DisableAll();
        }
    }

    /// <summary>
    /// One queued entry linking a job to a message row, with its processing status.
    /// </summary>
    public class JobItem 
    {
        public long ID;
        public long JobID;
        public long MessageID;
        public Status CurrentStatus;

        public void Save()
        {
            SydeNo.Database.Job.Create().Save(this);
            
        }

        public static void Delete(long id)
        {
            SydeNo.Database.Job.Create().DeleteJobItem(id);

        }

        public static void DeleteCascade(long theMessageID)
        {
            SydeNo.Database.Job.Create().DeleteCascade(theMessageID);

        }
        /// <summary>
        /// Existed, Error, Waiting, Finished, Running 
        /// </summary>
        /// <param name="theMessageStaus"></param>
        /// <returns></returns>
        public static Status Transfer(string theMessageStaus)
        {
            // The text match is exact and case sensitive. Any other value, including null, maps to
            // Waiting.
            switch (theMessageStaus)
            {
                case "Existed":
                    return Status.Existed;
               case "Error":
                    return Status.Error;
                case "Waiting":
                    return Status.Waiting;
                case "Finished":
                    return Status.Finished;
                case "Running":
                    return Status.Running;
            }
            return Status.Waiting;
        }
    }
}
