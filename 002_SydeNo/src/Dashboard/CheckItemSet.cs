/*
 * Runs the startup checks (licence, database, mail client, version) and reports each result
 * through the ProcessMessage event. Checking and CheckVersion fill the shared Instance with check
 * items and pass its Check method to BackgrouderRunner.Run. Check runs each item, counts failures
 * and sets SelfCheckResult. The version check is added to the basic list only when
 * IsTimeToCheckVersion allows it, and static fields remember when it last ran and its result.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Common.Other;
using SydeNo.Outlook;

namespace Dashboard
{
    public class CheckItemSet:CollectionBase
    {
        public static Boolean SelfCheckingAlreadyRun = false;
      
        public Boolean SelfCheckResult = false;
        public int  FailItemNumber = 0;

        public static DateTime SettingSelfCheckTime;
        public static Boolean SettingSelfCheckResult = false;

        /// <summary>
        /// Shared set that both static entry points fill and run.
        /// </summary>
        public static CheckItemSet Instance = new CheckItemSet();
        /// <summary>
        /// Loads the basic list and starts Check. SelfCheckingAlreadyRun is set once Run returns.
        /// </summary>
        public static void Checking()
        {
            Instance.LoadBasicCheckList();
            BackgrouderRunner.Run(new BackgrouderRunner.MethodFrom(Instance.Check));
            SelfCheckingAlreadyRun = true;
        }
        public static void CheckVersion()
        {
            Instance.LoadVersion();
            BackgrouderRunner.Run(new BackgrouderRunner.MethodFrom(Instance.Check));
            SelfCheckingAlreadyRun = true;
        }

        public void Add(CheckItemBase one)
        {
            this.List.Add(one);
        }

      
        /// <summary>
        /// Runs every item in order. For each one it reports "Checking &lt;name&gt;..." and then
        /// the item's own result, and it counts failures. At the end it reports "OK" and sets
        /// SelfCheckResult, or it reports the failure summary.
        /// </summary>
        public void Check()
        {
            this.SelfCheckResult = false;
            FailItemNumber = 0;

            for (int I = 0; I < this.List.Count; I++)
            {
                CheckItemBase one = (CheckItemBase)this.List[I];
                DisplayStatus("Checking " + one.Name + "...", true);

                one.Check();

                // Status false counts as a failed item. The version check's outcome is recorded.
                if (!one.Status)
                    FailItemNumber++;
                if (one is LatestVersion) SettingSelfCheckResult = one.Status;
                DisplayStatus( one.ToString(), one.Status );
                
            }
            if (FailItemNumber == 0)
            {
                
                DisplayStatus("OK", true);
                this.SelfCheckResult = true;
            }
            else
                DisplayStatus(this.ToString() , false); 

        }
        /// <summary>
        /// Failure summary; for example, 1 failure among 3 items gives "Found error(s), 1 of 3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Found error(s), {0} of {1}", FailItemNumber, this.List.Count);
        }

        public delegate void CheckMessageHandler(string theMessage, bool IsGoodNews);
        public event CheckMessageHandler ProcessMessage;
        /// <summary>
        /// Raises ProcessMessage only when a handler is attached, so results go unreported without
        /// one.
        /// </summary>
        public void DisplayStatus(string theMessage, bool IsGoodNews)
        {
            if (ProcessMessage != null)
                ProcessMessage(theMessage, IsGoodNews);
          
        }


        /// <summary>
        /// True when the last version check is more than 24 hours old, or when its recorded result
        /// was true. SettingSelfCheckTime starts at DateTime.MinValue, so the first call is always
        /// true.
        /// </summary>
        private bool IsTimeToCheckVersion()
        {
            if (SettingSelfCheckTime.AddHours(24) < DateTime.Now)
                return true;
            
            if (SettingSelfCheckResult == true )
                return true;

            return false;
        }
        /// <summary>
        /// Replaces the list with only the version check. It records the current time as soon as
        /// the item is built; Check records the item's Status once it has run.
        /// </summary>
        public void LoadVersion()
        {
            this.Clear();
            LatestVersion latestversion = new LatestVersion();
            Add(latestversion);
            SettingSelfCheckResult = latestversion.Status;
            SettingSelfCheckTime = DateTime.Now;
        }

        /// <summary>
        /// Clear comes first so that repeated calls do not add the same items again.
        /// </summary>
        public void LoadBasicCheckList()
        {
            this.Clear();

            License license = new License();
            Add(license);

            DatabaseConnection database = new DatabaseConnection();
            Add(database);

            OutllookInstalled outlook = new OutllookInstalled();
            Add(outlook);
            

            // The version check is added only when IsTimeToCheckVersion allows it, and when added
            // it refreshes the stored time; Check stores its result.
            if (IsTimeToCheckVersion())
            {
                LatestVersion latestversion = new LatestVersion();
                Add(latestversion);
                SettingSelfCheckResult = latestversion.Status;
                SettingSelfCheckTime = DateTime.Now;
            }
            
        }

    }
}
