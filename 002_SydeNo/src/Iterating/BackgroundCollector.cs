/*
 * Runs one scan worker on a BackgroundWorker. DoWork takes job items from the shared Queue one at
 * a time, marks each running, reloads its message and rebuilds it from the source path. Iterating
 * then saves the message, records its job-item status, raises events and recurses into its
 * children. The worker stops when cancelled or when the queue hands back an item with ID 0. Meter
 * accumulates counts and sizes across the whole run, and the trial limit is checked against it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

using Dashboard;
using SydeNo.Messages;
using SydeNo.Messages.Web;

namespace SydeNo.Iterating
{
	/// <summary>
	/// This class represents a thread in background
	/// </summary>
	public class BackgroundCollector
	{
		public int ID = 0;
		public JobItem CurrentJobItem;

		/// <summary>
		/// Inform some one one message is gotten and processed
		/// </summary>
		///	<param name="oneMessage">The new message</param>
		public delegate void MetOneMessage(MessageBase oneMessage);
		public event MetOneMessage AfterMetOneMessage;
		protected void AfterMetNewMessage (MessageBase oneMessage)
		{
			// A message is queued and reported only when a handler is attached; with no handler
			// this call does nothing.
			if (AfterMetOneMessage == null) return;
			Queue.Instance.EnQueue (oneMessage);
			AfterMetOneMessage(oneMessage);
		}
		/// <summary>
		/// Hold error infomation, e.g exceptions
		/// </summary>
		public delegate void Error (string theErrorMessage);
		public event Error AfterGotOneError;
		protected void AfterGotErrorMessage(string theErrorMessage)
		{
			if (AfterGotOneError == null) return;
			AfterGotOneError(theErrorMessage);
		}

		public bool Finished = false;
		public BackgroundWorker Backgrounder = new BackgroundWorker();
		public Indicator Meter = new Indicator() ;
		HttpClient TheWebClient = new HttpClient();

		/// <summary>
		/// Constructor instantiate the Backgrounder(BackgroundWorker),specify where
		/// the background works.
		/// </summary>
		public BackgroundCollector()
		{
			// Cancellation must be enabled for the CancelAsync in Stop to be accepted. DoWork and
			// RunWorkerCompleted are wired once here so that Run can start the worker.
			this.Backgrounder.WorkerSupportsCancellation = true;
			this.Backgrounder.DoWork += new DoWorkEventHandler(this.DoWork);
			this.Backgrounder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
		}
		#region Work to do

		/// <summary>
		/// Do the loop for each root, this DoWork is the periodically working method.
		/// Each going, read one message, then save to databse, then reoursivly to iterating
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void DoWork(object sender, DoWorkEventArgs e ) 
		{
			while (true)
			{
				// Cancellation is polled only between job items and at the top of each Iterating
				// call, so the current message is saved before the worker stops.
				if (this.Backgrounder.CancellationPending) 
				{	
					this.AfterGotErrorMessage ("No: " + ID.ToString()  + " thread stopped");
					e.Cancel = true;
					return; 
				}
				this.CurrentJobItem = Queue.Instance.DeQueue();
				// An item with ID 0 is the queue's empty signal, and the run then ends as
				// cancelled rather than completed.
				if (CurrentJobItem.ID == 0) { e.Cancel = true; break; }
				CurrentJobItem.CurrentStatus = Status.Running;
				CurrentJobItem.Save();

				// get the orginal message first, then create a new instance
				// The reason to do this is that if you don't create a new instance,
				//   after scan into Queue, scan one message, modify it's ID, but when saving,
				//   you don't change the physical path of the source. It caused critic error
				MessageBase completedMsgFromQueue = SydeNo.Database.Message.GetBy(CurrentJobItem.MessageID);
				MessageBase newMessageToBeScanned =  MessageBase.Create(completedMsgFromQueue.SourcePath);
				
				newMessageToBeScanned.ID = completedMsgFromQueue.ID;
				newMessageToBeScanned.FileTypeID = completedMsgFromQueue.FileTypeID;

				this.Iterating(newMessageToBeScanned, completedMsgFromQueue.SourcePath);
			}

		}
		/// <summary>
		/// In the progress of scaning folder. if any error occurs, 
		/// than call AfterGotErrorMessage method.
		/// </summary>
		///<param name="theMessage">
		/// theMessage to be iterated
		/// </param>
		public virtual void Iterating(MessageBase theMessage, string theOriginalSource) 
		{
			// this.CanCancel property checks whether user cancels this action. A job item stopped
			// before its own message is saved is put back to waiting.
			if (this.Backgrounder.CancellationPending )
			{
				if (theMessage.ID == CurrentJobItem.MessageID) { CurrentJobItem.CurrentStatus = Status.Waiting; CurrentJobItem.Save(); }
				return ;
			}

			// save the message in here,, no matter this message is a Container or not
			theMessage.Save();

			// A Waiting message only puts its job item back to Waiting; no counts, events or
			// children follow.
			if (theMessage.Status == "Waiting")
			{
				// put the job item back into waiting status
				CurrentJobItem.CurrentStatus = Status.Waiting;
				CurrentJobItem.Save();
			}
			else
			{
				// Save JobItem
                
				JobItem jobItem = new JobItem();
				jobItem.ID = Database.Job.Create().ExistJobItem(CurrentJobItem.JobID, theMessage.ID);
				jobItem.JobID = CurrentJobItem.JobID;
				jobItem.MessageID = theMessage.ID;
				jobItem.CurrentStatus = JobItem.Transfer(theMessage.Status);
				jobItem.Save();

				// Add the messageObject to the messageList, which will be thrown events to outside.
				this.AfterMetNewMessage(theMessage);

				// Counts and sizes are added before the Existed and Error checks, so those
				// messages are counted too.
				Meter.FileSize += theMessage.FileSize;
				Meter.Count ++;

				if (theMessage.Status == "Existed") 
				{
					this.AfterGotErrorMessage(theMessage.LogicalPath + " has been searched before, will not process again");
					return;
				}

				if (theMessage.Status == "Error")
				{
					this.AfterGotErrorMessage(" Error in "
						+ theMessage.LogicalPath + " " + theMessage.ErrorMessage);
					return ;
				}
				SydeNo.Database.EmailAddress.Instance.Save(theMessage);
					
				// some messages are not containers, but may have
				//		children: e.g. EMAIL
				// THIS LOOP IS OK FOR CONTAINER, WILL RETURN NUL FOR ALL OTHERS
				foreach ( MessageBase childMessage in theMessage )
				{
					//license
					if (! Dashboard.License.IsLicensedSource(childMessage.SourcePath))
					{
						// Refused file types are skipped one at a time, and the loop goes on with
						// the next child.
						this.AfterGotErrorMessage("Can not process this file type in Lite version, " + childMessage.SourcePath);
						continue;
					}
					//license
					if (! Common.License.Base.CurrentLicense.IsValid())
					{
						// Meter.Count covers the whole run, so once it passes 30 each recursion
						// level returns at its next child. Later job items still save and count
						// their top message but process no children.
						if (Meter.Count > 30) // after 30 messages are count
						{
							AfterGotErrorMessage("This is a trial version, only 30 messages can be processed.");
							return;
						}
					}

					// ParentID is assigned before recursing, ahead of the child's Save at the top
					// of Iterating.
					childMessage.ParentID = theMessage.ID;
					this.Iterating(childMessage, theOriginalSource);
				}				
			}
		}
		/// <summary>
		/// When DoWork() stopped, trigger the RunWorkerCompleted.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Finished and Meter.End are set however the run ends, whether by exception,
			// cancellation or an empty queue; only an exception is logged.
			this.Finished = true; // pre - exit
			this.Meter.End = System.DateTime.Now;
			#region there are 2 possible ways to stop DoWork() thread.
			if (e.Error != null)
			{
				// #1. this thread go wrong, it is one of the exception going wrong
				try {Log.Add(e.Error);} catch {}
			}
			else if (e.Cancelled)
			{
				// #2. by user like time out, or manully stop
			}	
			#endregion
		}
		/// <summary>
		/// Display the result.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}
		#endregion

		#region public methods
		/// <summary>
		/// Start the thread to run, by invode the BackgroundWorker RunWorkerAsync method
		/// </summary>
		public void Run()
		{
			// RunWorkerAsync throws InvalidOperationException while the worker is still busy, so
			// Run is called once per finished run.
			this.Backgrounder.RunWorkerAsync(); 
		}

		/// <summary>
		/// Stop the BackgourndWorker (if it is still there)
		/// </summary>
		public void Stop()
		{
			// Only requests cancellation. DoWork sees the request at its next poll, and
			// RunWorkerCompleted then sets Finished.
			this.Backgrounder.CancelAsync();
		}
		#endregion
	}
}
