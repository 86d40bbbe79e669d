using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SydeNo.Database;
using SydeNo.Iterating;
using SydeNo.Messages;
using Xunit;

namespace SydeNo.Tests
{
    // What the program-level test classes share: the program started on a fresh settings folder,
    // reflection on its forms, waiting for a run, and the mails of a PST.
    static class Fresh
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "SydeNo.Tests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // The library's own settings, as Setting.Load hands them on, pointing at a new Access
        // file, project.mdb, in the new folder it returns.
        public static string UseAccess()
        {
            string dir = NewDir();
            ConnectionBase.SettingCurrentDatabaseType = DatabaseType.Access;
            ConnectionBase.SettingDatabaseConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "project.mdb");
            SydeNo.Database.Access.Connection.CurrentInstance = null;
            ConnectionBase.Initialize();
            return dir;
        }

        // Program.Init as the program runs it, on the settings folder given, with a fresh database
        // and the Outlook profiles in dir.
        public static void Start(string dir, string settings)
        {
            Environment.SetEnvironmentVariable("SYDENO_MAPI_PROFILES", Path.Combine(dir, "profiles"));
            Settings.List.ApplicationPath = settings;
            Dashboard.CheckItemSet.SelfCheckingAlreadyRun = false;
            SydeNo.Database.Access.Connection.CurrentInstance = null;
            Outlook.Connection.Instance = null;
            typeof(Main).Assembly.GetType("SydeNo.Program").GetMethod("Init").Invoke(null, null);
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(form);
        }

        public static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        // Waits for the run Main has started to stop, Main's own stop handler first.
        public static void WaitForStop(Action start)
        {
            bool stopped = false;
            CollectorManager.Instance.AfterStopped += delegate { stopped = true; };
            start();
            DateTime end = DateTime.Now.AddSeconds(90);
            while (!stopped && DateTime.Now < end) Pump(50);
            Assert.True(stopped, "the run did not stop");
        }

        // Runs the UI thread's messages for the time given.
        public static void Pump(int milliseconds)
        {
            for (int i = 0; i < milliseconds / 50; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        static IEnumerable<RDO> Mails(MessageBase message)
        {
            foreach (MessageBase one in message)
            {
                if (one is RDO) yield return (RDO)one;
                else foreach (RDO below in Mails(one)) yield return below;
            }
        }

        public static List<RDO> MailsIn(string pst)
        {
            return MessageBase.Create(pst).Cast<MessageBase>().SelectMany(Mails).ToList();
        }
    }

    // A test class that starts the program on settings under a new folder, deleted afterwards.
    public abstract class ProgramFolder : IDisposable
    {
        protected readonly string dir = Fresh.NewDir();

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch { }
        }

        protected void Start()
        {
            Fresh.Start(dir, Path.Combine(dir, "settings"));
        }

        protected string Output { get { return Path.Combine(dir, "settings", "Output"); } }
    }
}
