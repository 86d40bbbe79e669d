/*
 * The scan queue of the current job. A queued source is a top-level MESSAGE row with status
 * Waiting, saved through Database.Message.SaveBase, plus a waiting JOBITEMS row of the current job.
 * Workers take the job's waiting items one at a time through DeQueue.
 */
using System;
using SydeNo.Iterating;
using SydeNo.Messages;

namespace SydeNo
{
	public class Queue
	{
		public static Queue Instance = null;

		private Job _CurrentJob = null;
		/// <summary>
		/// The enabled job, read on first use; Enable a job sets it.
		/// </summary>
		public Job CurrentJob
		{
			get
			{
				if (_CurrentJob == null) _CurrentJob = Job.GetEnabledJob();
				return _CurrentJob;
			}
			set { _CurrentJob = value; }
		}

		/// <summary>
		/// Waiting items of the current job.
		/// </summary>
		public int Count
		{
			get { return SydeNo.Database.Job.Count(CurrentJob.ID); }
		}

		/// <summary>
		/// The first waiting item of the current job, or an item with ID 0 when none is left.
		/// </summary>
		public JobItem DeQueue()
		{
			return CurrentJob.Dequeue();
		}

		/// <summary>
		/// Returns "" when the path is queued, else a message for the user.
		/// </summary>
		public string EnQueueFileOrDirctory(string thePath)
		{
			if (!FileBase.IsValidFileOrDirecty(thePath))
				return "Can not find file or folder: " + thePath;
			EnQueueProfile(thePath);
			return "";
		}

		/// <summary>
		/// Queues the path as given: a profile address, a file, a folder or a web address.
		/// </summary>
		public void EnQueueProfile(string thePath)
		{
			MessageBase message = new MessageBase();
			message.SourcePath = thePath;
			message.LogicalPath = thePath;
			message.FileTypeID = new TypeIdentifier(thePath).FileTypeID;
			message.Status = "Waiting";
			SydeNo.Database.Message.Create().SaveBase(message);

			JobItem item = new JobItem();
			item.JobID = CurrentJob.ID;
			item.MessageID = message.ID;
			item.CurrentStatus = Status.Waiting;
			item.Save();
		}

		/// <summary>
		/// Queues the links a web page found, less those already in the database. Other messages
		/// have nothing to queue: the worker walks their children itself.
		/// </summary>
		public void EnQueue(MessageBase theMessage)
		{
			if (!(theMessage is WebPage)) return;
			foreach (string link in ((WebPage)theMessage).Links)
			{
				if (MessageBase.Exists(link)) continue;
				EnQueueProfile(link);
			}
		}
	}
}
