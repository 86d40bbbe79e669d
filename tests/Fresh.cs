using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SydeNo.Iterating;
using SydeNo.Messages;
using Xunit;

namespace SydeNo.Tests
{
    // What the program-level test classes share: the program started on a fresh settings folder,
    // reflection on its forms, waiting for a run, and the mails of a PST.
    static class Fresh
    {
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
            while (!stopped && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(stopped, "the run did not stop");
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
}
