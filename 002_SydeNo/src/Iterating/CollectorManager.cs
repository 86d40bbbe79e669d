/*
 * Runs a pool of BackgroundCollector workers and drives it from a System.Timers.Timer; the manager
 * is itself the list of live workers. Start enables the timer and launches the first worker. Every
 * Interval milliseconds, OnTimedEvent trims the pool to the licence limit, launches at most one
 * more worker while Queue.Instance has items, and removes at most one finished worker after
 * merging its speed meter. Stop only asks workers to stop; on a later tick, once the list is
 * empty, the status becomes Stopped and AfterStopped fires. Worker message and error events are
 * passed on through the manager's own events. The UI thread and the timer's pool thread both walk
 * and change the list, so each walk or change holds the lock on the manager.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SydeNo.Messages;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Timers;
using SydeNo.Database;

namespace SydeNo.Iterating
{
    public class CollectorManager : List<BackgroundCollector>
    {
        public enum JobType
        {
            EmailSearcher,
            MessageCopier,
            SourceToOutput = MessageCopier
        }

        public enum ManagerStatus
        {
            Ready,
            Running,
            Stopping,
            Stopped,
        }

        public static CollectorManager Instance = null;
        /// <summary>
        /// Shared by all instances. SetMaxThreadNumber only ever lowers it, and a value of zero
        /// blocks every new worker.
        /// </summary>
        public static int MaxiumCollectorNumber = 1;
        /// <summary>
        /// Holds the merged worker meters. Start replaces it, and RunningStatus rebuilds it from
        /// live workers only.
        /// </summary>
        public Indicator CollectingSpeed = new Indicator();

        bool _Enabled = false;
        /// <summary>
        /// Read only in the constructor, so changing it afterwards leaves the timer's period as it
        /// was.
        /// </summary>
        public int Interval = 2000;
        public ManagerStatus Status = ManagerStatus.Ready;
        public JobType CurrentJobType = JobType.EmailSearcher;

        #region EventHandler
        public delegate void MetOneMessage(MessageBase oneMessage);
        public delegate void Error(string theErrorMessage);
        public delegate void Stopped(string theStatus);

        public event MetOneMessage AfterMetOneMessage;
        protected void AfterMetMessage(MessageBase oneMessage)
        {
            if (null == AfterMetOneMessage)
                return;

            AfterMetOneMessage(oneMessage);
        }

        public event Error AfterGotOneError;
        protected void AfterGotErrorMessage(string theErrorMessage)
        {
            if (null == AfterGotOneError)
                return;

            AfterGotOneError(theErrorMessage);
        }

        public event Stopped AfterStopped;
        protected void AfterAllThreadStopped(string theStatus)
        {
            if (null == AfterStopped)
                return;

            AfterStopped(theStatus);
        }

        #endregion

        public bool Enabled
        {
            get { return _Enabled; }
            // Writing Enabled also starts or stops the timer, so the timer must exist before the
            // first write.
            set
            {
                _Enabled = value;
                timer.Enabled = value;
            }
        }

        System.Timers.Timer timer;

        public CollectorManager()
        {
            // The shared Queue is reset once per manager, before any worker can read it.
            SydeNo.Database.Queue.Reset();
            timer = new System.Timers.Timer();
            // Set through the property after the timer exists, so the timer stays disabled until
            // Start.
            Enabled = false;
            timer.Interval = Interval;
            // Elapsed runs on a thread-pool thread, so the tick work and the AfterStopped event
            // raised from it do not run on the UI thread.
            timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
        }

        public int RunningNumber
        {
            get
            {
                return this.Count;
            }
        }

        /// <summary>
        /// Example: with the limit at 3 and 3 workers in the list, or with an empty queue, no
        /// worker is started.
        /// </summary>
        public bool CanRunAnotherCollector()
        {
            if (this.Status == ManagerStatus.Stopping)
                return false;


            if (this.Status == ManagerStatus.Stopped)
                return false;

            // runner number == 0... no any collector can run.. stop here
            if (CollectorManager.MaxiumCollectorNumber == 0)
                return false;

            if (!(this.RunningNumber < CollectorManager.MaxiumCollectorNumber))
                return false;

            if (Queue.Instance.Count == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Starts at most one worker per call, so after Start with a limit of 4 the pool reaches
        /// four workers on the third tick.
        /// </summary>
        public void ProcessNextOne()
        {
            if (!CanRunAnotherCollector())
                return;

            BackgroundCollector collector = AssignAJob();
            lock (this)
                this.Add(collector);

            // Only Ready or Running can reach this line, because CanRunAnotherCollector refuses
            // Stopping and Stopped.
            this.Status = ManagerStatus.Running;
        }

        private BackgroundCollector AssignAJob()
        {
            switch (CurrentJobType)
            {
                case JobType.MessageCopier:
                    MessageCopier collector2 = new MessageCopier();
                    collector2.AfterMetOneMessage += new MessageCopier.MetOneMessage(this.AfterMetMessage);
                    collector2.AfterGotOneError += new MessageCopier.Error(this.AfterGotErrorMessage);
                    // IDs are Count+1 at creation, so after a removal a new worker can get an ID
                    // still held by a live one; for example, with IDs 1, 2 and 3 and worker 1
                    // removed, the next worker also gets 3.
                    collector2.ID = this.Count + 1;
                    collector2.Run();
                    return collector2;
                default:
                    BackgroundCollector collector = new BackgroundCollector();
                    collector.AfterMetOneMessage += new BackgroundCollector.MetOneMessage(this.AfterMetMessage);
                    collector.AfterGotOneError += new BackgroundCollector.Error(this.AfterGotErrorMessage);
                    collector.ID = this.Count + 1;
                    collector.Run();
                    return collector;
            }

        }

        public void Start()
        {
            // Running is set before ProcessNextOne, which is what lets a Stopped manager run
            // again.
            this.Enabled = true;
            CollectingSpeed = new Indicator();
            this.Status = ManagerStatus.Running;
            ProcessNextOne();
        }

        public void Stop()
        {
            // Workers stay in the list until CollectGarbage sees them Finished; meanwhile Stopping
            // keeps CanRunAnotherCollector from starting new ones.
            lock (this)
            foreach (BackgroundCollector collector in this)
            {
                collector.Stop();
            }
            this.Status = ManagerStatus.Stopping;
        }

        private void SetMaxThreadNumber()
        {
            // More than 100 failed web connections forces a single worker; otherwise a limit above
            // 2 drops to 2 for an invalid or Lite licence. Example: a limit of 5 with a Lite
            // licence becomes 2, and once the limit is 1 nothing here raises it again.
            if (SydeNo.Messages.WebPage.ConnectionFailNumber > 100)
            {
                MaxiumCollectorNumber = 1;
                return;
            }

            if (MaxiumCollectorNumber <= 2)
                return;

            if (!Common.License.Base.CurrentLicense.IsValid())
            {
                MaxiumCollectorNumber = 2;
                return;
            }

            if (Common.License.Base.CurrentLicense.LicenseType == "Lite")
            {
                MaxiumCollectorNumber = 2;
                return;
            }


        }

        public void StopExtraThread()
        {
            SetMaxThreadNumber();

            // Example: a limit of 2 with 5 workers gives minus -3, so the first three workers are
            // told to stop. They stay counted until removed, so later ticks call Stop again on the
            // same leading workers.
            int minus = CollectorManager.MaxiumCollectorNumber - this.Count;
            if (minus >= 0)
                return;

            lock (this)
            foreach (BackgroundCollector collector in this)
            {
                collector.Stop();
                minus++;
                if (minus == 0)
                    return;
            }
        }

        public void ClearAll()
        {
            lock (this)
                this.Clear();
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Trimming comes first so the launch check sees the new limit; finished workers are
            // reaped last.
            StopExtraThread();
            ProcessNextOne();
            CollectGarbage();

        }

        private void CollectGarbage()
        {
            if (this.Status == ManagerStatus.Stopped)
                return;

            // Reaching zero workers also ends a run without any Stop call. Once the queue is empty
            // and the last worker is removed, the status becomes Stopped and AfterStopped fires
            // once; later ticks return at the top.
            if (this.Count == 0)
            {
                this.Status = ManagerStatus.Stopped;
                AfterAllThreadStopped("Stopped. ");
            }

            lock (this)
            foreach (BackgroundCollector thread in this)
            {
                if (thread.Finished)
                {
                    this.CollectingSpeed.Merge(thread.Meter);
                    // Returns straight after Remove because changing the list inside foreach would
                    // break the enumeration, so only one finished worker is reaped per tick.
                    this.Remove(thread);
                    return;
                }
            }
        }

        public override string ToString()
        {
            try
            {
                string output = string.Format("Running thread nubmer: {0}. ", this.Count);
                int numberOfEmail = SydeNo.Database.EmailAddress.UniqueEmailNumber();
                int waitingNumber = Queue.Instance.Count;
                int finishedNum = SydeNo.Database.Queue.CountBy("Finished");
                int errorNum = SydeNo.Database.Queue.CountBy("Error");

                // The ###,### format prints nothing for zero, so no unique addresses shows as an
                // empty number while the other counts print 0.
                output += string.Format("Unique Email found:{0:###,###}; Waiting: {1:###,##0}; Finished: {2:###,##0}; Error: {3:###,##0}", numberOfEmail, waitingNumber, finishedNum, errorNum);
                return output;
            }
            catch (Exception ex)
            {
                // Any failure, such as a database error, is logged and gives an empty string.
                Log.Add(ex);
                return "";
            }
        }

        public string RunningStatus()
        {
            // Throws away the totals merged in by CollectGarbage, so the figure covers live
            // workers only.
            this.CollectingSpeed = new Indicator();
            lock (this)
            foreach (BackgroundCollector thread in this)
            {
                this.CollectingSpeed.Merge(thread.Meter);
            }

            // Line breaks are removed so the status fits on one line.
            return this.CollectingSpeed.ToString().Replace("\r\n", "");
        }
    }
}
