/*
 * A collector variant that walks only along the path of the original source and does not descend
 * into email messages.
 */
using System;
using SydeNo.Messages;


namespace SydeNo.Iterating
{
	/// <summary>
	/// Summary description for MessageCopier.
	/// </summary>
	public class MessageCopier:BackgroundCollector
	{
		bool IsInRightPath(string CurrentPath, string TargetPath)
		{
			// Comparison is case-insensitive. A path holding "mc added pst" after its first
			// character, or "sync issues" anywhere, is rejected. Otherwise one path must lie on the
			// other, whole segment by segment: with target "c:\a\b", both "c:\a" and "c:\a\b\c"
			// pass, while "c:\x" and "c:\a\b old" fail.
			CurrentPath = CurrentPath.ToLower().Replace('\\', '/').TrimEnd('/') + "/";
			TargetPath = TargetPath.ToLower().Replace('\\', '/').TrimEnd('/') + "/";

			if (CurrentPath.IndexOf("mc added pst") >0 ) return false;

			//  can't scan sync issues folder
			if (CurrentPath.IndexOf("sync issues") >=0 ) return false;

			if (CurrentPath.StartsWith(TargetPath)) return true;
			if (TargetPath.StartsWith(CurrentPath)) return true;
			return false;
		}

		public override void Iterating(SydeNo.Messages.MessageBase theMessage, string theOriginalSource) 
		{
			// A zip's entry is extracted into the container cache: its logical path is the one on
			// the source's path.
			string path = theMessage.ContainerCache.IsCachedSource(theMessage.SourcePath) ? theMessage.LogicalPath : theMessage.SourcePath;
			if (! this.IsInRightPath( path, theOriginalSource)  )
				return ;

			// this.CanCancel property checks whether user cancels this action. A job item stopped
			// before its own message is saved is put back to waiting.
			if (this.Backgrounder.CancellationPending )
			{
				if (theMessage.ID == CurrentJobItem.MessageID) { CurrentJobItem.CurrentStatus = Status.Waiting; CurrentJobItem.Save(); }
				return ;
			}

			// save the message in here,, no matter this message is a Container or not
			theMessage.Save();
			
			// Save status
			JobItem jobItem = new JobItem();
			jobItem.ID = Database.Job.Create().ExistJobItem(CurrentJobItem.JobID, theMessage.ID);
			jobItem.JobID = CurrentJobItem.JobID;
			jobItem.MessageID = theMessage.ID;
			jobItem.CurrentStatus = JobItem.Transfer(theMessage.Status);
			jobItem.Save();

			this.AfterMetNewMessage(theMessage);

			// Unlike the base class, there is no Waiting or Existed branch and no licence check.
			// Error and EMAIL messages end the descent, and only EMAIL messages add to Meter.
			if (theMessage.Status == "Error")
			{
				AfterGotErrorMessage(" Error in " + theMessage.LogicalPath + " " + theMessage.ErrorMessage);
			}

			else if (theMessage is EMAIL)
			{
				Meter.FileSize += theMessage.FileSize;
				Meter.Count ++;
			}
			else
			{
				try
				{
					// Enumeration failures are reported and logged, so the caller's loop
					// continues.
					foreach ( MessageBase childMessage in theMessage )
					{
						childMessage.ParentID = theMessage.ID;
						this.Iterating(childMessage, theOriginalSource);
					}
				}
				catch (System.Exception ex)
				{
					AfterGotErrorMessage("Error while iterating " + ex.Message);
					Log.Add(ex);
				}
			}
		}		
	}
}
