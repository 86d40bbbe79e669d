using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using SydeNo.Iterating;
using SydeNo.Outlook;
using Common.License;
using SydeNo.Messages;
using Profile = SydeNo.Outlook.Profile;

namespace SydeNo
{
    static class Program
    {
        private static Mutex instanceMutex;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetLongPathName([MarshalAs(UnmanagedType.LPTStr)]
                string path, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder longPath,
                int longPathLength);

        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                string strFileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Lowercased so the name check ignores case. Any other executable name skips
                // everything and returns exit code 1.
                strFileName = strFileName.ToLower();
                if (strFileName.EndsWith("emailsafe.exe"))
                {
                    Common.RegistryHelper.FileType fileType = new Common.RegistryHelper.FileType();
                    fileType.ProgramFullPath = strFileName;
                    fileType.Register();
                    // Runs before every mode, so help, PST browsing and backup all get the
                    // license, the single-instance check and the settings.
                    Program.Init();

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // Help needs one argument, PST browsing two and backup three, so at most one
                    // of these branches matches.
                    if (IsHelp(args))
                    {
                        MessageBox.Show("Usage: EmailSafe.exe source target /Backup", "EmailSafe, SydeNo");
                        return 0;
                    }

                    if (IsOpenPST(args))
                    {
                        StringBuilder longPath = new StringBuilder(255);
                        // Expands the path in args[0] into a buffer of 255 characters. The result is
                        // used from here on; a path that does not exist or does not fit leaves the
                        // buffer empty, and then the argument is used as given.
                        if (GetLongPathName(args[0], longPath, longPath.Capacity) == 0 || longPath.Length == 0)
                            longPath.Append(args[0]);
                        MessageExplorer.DefaultFolder = longPath.ToString();
                        MessageExplorer messageExplorer = new MessageExplorer();
                        messageExplorer.Display(longPath.ToString());
                        messageExplorer.Show();
                        Application.Run(messageExplorer);
                        return 0;
                    }

                    if (IsArchive(args))
                    {
                        StringBuilder longPath = new StringBuilder(255);
                        if (GetLongPathName(args[0], longPath, longPath.Capacity) == 0 || longPath.Length == 0)
                            longPath.Append(args[0]);
                        Queue.Instance.EnQueueProfile(longPath.ToString());
                        Main main = new Main();
                        main.Init();
                        // Main's stop handler closes the PST; this one is attached after it.
                        bool stopped = false;
                        CollectorManager.Instance.AfterStopped += delegate { stopped = true; };
                        main.Start(args[1]);
                        // Pumps window messages until the run has stopped and the PST is closed, so
                        // the backup finishes before the process returns 0. A run that did not
                        // start leaves the manager Ready.
                        while (!stopped && CollectorManager.Instance.Status != CollectorManager.ManagerStatus.Ready)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        return 0;
                    }

                    Application.Run(new Main());
                    Log.Add("Exit");
                }
                else
                    return 1;
            }
            catch (Exception e)
            {
                // Uncaught exceptions are logged, and the process returns 1.
                Log.Add("Top level exception", e);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// EmailSafe.exe source /OpenPST
        /// </summary>
        static bool IsOpenPST(string[] args)
        {
            if (args.Length!=2)
                return false;
            // Case-sensitive match anywhere in the argument, e.g. "mail.pst /OpenPST".
            if (args[1].IndexOf("/OpenPST")<0)
                return false;
            return true;
        }
        /// <summary>
        /// EmailSafe.exe source target /Backup
        /// </summary>
        static bool IsArchive(string[] args)
        {
            if (args.Length != 3)
                return false;
            if (args[2].IndexOf("/Backup") < 0)
                return false;
            return true;
        }
        /// <summary>
        /// EmailSafe.exe /?
        /// </summary>
        static bool IsHelp(string[] args)
        {
            if (args.Length != 1)
                return false;
            if (args[0].IndexOf("/?") < 0)
                return false;
            return true;
        }

        public static void Init()
        {
            Profile.ClearUp();
            Program.LoadLicense();
            // Must follow LoadLicense because the check reads LicenseType.
            CheckMutiInstance();
            Dashboard.LatestVersion.CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            Setting.Load();
            Cache.Clear();
            Queue.Instance = new Queue();
            CollectorManager.Instance = new CollectorManager();
            Connection.Instance.ClearUp();
            Log.Add("Start EmailSafe ...");
        }

        private static void LoadLicense()
        {
            Base.CurrentLicense = new Version44();
            Base.CurrentLicense.Path = Settings.List.ApplicationPath + "\\";
            Base.CurrentLicense.Load();
        }

        private static void CheckMutiInstance()
        {
            bool createdNew;
            // Init runs again after a reset or a new licence; this process already owns the mutex.
            if (instanceMutex != null) return;
            // Kept in a static field so the named mutex stays owned for the life of the process.
            instanceMutex = new Mutex(true, "EmailSafe.exe", out createdNew);
            if (createdNew)
                return;

            // An Enterprise license allows further instances. Any other license makes the second
            // process exit with code 0.
            if (Base.CurrentLicense.LicenseType == "Enterprise")
                return;

            MessageBox.Show("Another instance is already running. One instance only.", "SydeNo");
            Environment.Exit(0);
        }
    }
}
