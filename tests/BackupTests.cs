using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MsgKit;
using SydeNo.Iterating;
using SydeNo.Messages;
using Xunit;

namespace SydeNo.Tests
{
    // Backup runs as the program joins them: a source is queued, the MessageCopier worker walks
    // it, and Main.Process writes the text tree, the run's PST, user.log and the relations.
    public class BackupTests : ProgramFolder
    {
        string MakeMsg(string folder, string file, string subject)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, file);
            using (Email email = new Email(new Sender("bob@example.com", "Bob"), subject))
            {
                email.Recipients.AddTo("ann@example.com", "Ann");
                email.BodyText = "Body of " + subject;
                email.Save(path);
            }
            return path;
        }

        // Runs Main as the program does until the run it starts has stopped; gives user.log.
        string Run(Action<Main> add)
        {
            using (Main main = new Main())
            {
                main.Init();
                Fresh.WaitForStop(() => add(main));
            }
            return File.ReadAllText(Path.Combine(Output, "User.log"));
        }

        // P5, P6, L2: Add Folder backs up text files and mails: the text tree mirrors the source,
        // every mail is copied into "Backup <time>.pst", user.log reports the count.
        [Fact]
        public void AddFolderBacksUpTextTreePstAndUserLog()
        {
            Start();
            string src = Path.Combine(dir, "src");
            MakeMsg(Path.Combine(src, "mails"), "first.msg", "First");
            MakeMsg(Path.Combine(src, "mails"), "second.msg", "Second");
            File.WriteAllText(Path.Combine(src, "note.txt"), "plain note");

            string log = Run(main => Fresh.Call(main, "AddSource", src));

            Assert.Contains("2 messages exported", log);
            string mirrored = Path.Combine(Output, src.TrimStart('/'), "note.txt", "notetxt.txt");
            Assert.Equal("plain note", File.ReadAllText(mirrored));
            string pst = Directory.GetFiles(Output, "Backup *.pst").Single();
            Assert.Equal(2, Fresh.MailsIn(pst).Count);
        }

        // Unique only: a mail met twice in a run is logged as a duplicate and copied once.
        [Fact]
        public void UniqueOnlySkipsMailAlreadyInThisRun()
        {
            Start();
            string src = Path.Combine(dir, "src");
            MakeMsg(src, "a.msg", "Same");
            File.Copy(Path.Combine(src, "a.msg"), Path.Combine(src, "b.msg"));
            Setting.UniqueOnly = true;

            string log = Run(main => Fresh.Call(main, "AddSource", src));

            Assert.Contains("Found dulicapte message", log);
            Assert.Contains("1 messages exported", log);
        }

        // P9: text copied by another program (xclip) that is no path is saved as a file in the
        // pasted folder and backed up.
        [Fact]
        public void PastedTextIsSavedAndBackedUp()
        {
            Start();
            ProcessStartInfo xclip = new ProcessStartInfo("xclip", "-selection clipboard") { UseShellExecute = false, RedirectStandardInput = true };
            using (Process copy = Process.Start(xclip))
            {
                copy.StandardInput.Write("words to keep");
                copy.StandardInput.Close();
                copy.WaitForExit();
            }

            Run(main => Fresh.Call(main, "AddSourceFromClipboard"));

            string saved = Directory.GetFiles(TextFile.SettingPastedTextFileLocation, "*.txt").Single();
            Assert.Equal("words to keep", File.ReadAllText(saved));
            Assert.Single(Directory.GetFiles(Output, "*.txt", SearchOption.AllDirectories), f => File.ReadAllText(f) == "words to keep");
        }

        // P10: without a licence the 101st mail of a run stops it with the trial message.
        [Fact]
        public void TrialCapStopsTheRunAtTheHundredAndFirstMail()
        {
            Start();
            MessageBase mail = MessageBase.Create(MakeMsg(dir, "cap.msg", "Cap"));
            using (Main main = new Main())
            {
                main.Init();
                FieldInfo pst = typeof(Main).GetField("PSToutputer", BindingFlags.NonPublic | BindingFlags.Instance);
                ((Output.PST)pst.GetValue(main)).MessageCount = 100;

                Fresh.Call(main, "Process", mail);

                Assert.Equal(100, ((Output.PST)pst.GetValue(main)).MessageCount);
                Assert.Equal(CollectorManager.ManagerStatus.Stopping, CollectorManager.Instance.Status);
            }
            Assert.Contains("Trial version only 100 messages", File.ReadAllText(Path.Combine(Output, "User.log")));
        }

        // P10: the 101st mail met on a worker thread, as the copier meets it, gives the Run and
        // Stop buttons back on the form's own thread.
        [Fact]
        public void TrialCapOnWorkerThreadResetsTheToolButtons()
        {
            Start();
            MessageBase mail = MessageBase.Create(MakeMsg(dir, "cap.msg", "Cap"));
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                using (Main main = new Main())
                {
                    main.Show();
                    Fresh.Get<Output.PST>(main, "PSToutputer").MessageCount = 100;
                    ToolStripButton run = Fresh.Get<ToolStripButton>(main, "toolStripButtonRun");
                    ToolStripButton stop = Fresh.Get<ToolStripButton>(main, "toolStripButtonStop");
                    run.Enabled = false;
                    stop.Enabled = true;
                    Thread worker = new Thread(() => Fresh.Call(main, "Process", mail));
                    worker.Start();
                    while (worker.IsAlive) Fresh.Pump(50);
                    Assert.Equal(CollectorManager.ManagerStatus.Stopping, CollectorManager.Instance.Status);
                    Assert.True(run.Enabled);
                    Assert.False(stop.Enabled);
                }
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
        }

        // P4: EmailSafe.exe source target /Backup returns only after the PST holds every mail.
        [Fact]
        public void CommandLineBackupReturnsWithEveryMailInThePst()
        {
            string src = Path.Combine(dir, "src");
            for (int i = 0; i < 3; i++) MakeMsg(src, i + ".msg", "Mail " + i);
            ProcessStartInfo info = new ProcessStartInfo("mono", "EmailSafe.exe \"" + src + "\" cli.pst /Backup");
            info.UseShellExecute = false;
            // The program as built, beside its kernel32 stand-in.
            info.WorkingDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_SydeNo/bin/Debug/net48");
            info.EnvironmentVariables["HOME"] = Path.Combine(dir, "home");
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(dir, "home", ".config");
            info.EnvironmentVariables["SYDENO_MAPI_PROFILES"] = Path.Combine(dir, "profiles");
            using (Process process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(120000));
                Assert.Equal(0, process.ExitCode);
            }
            Assert.Equal(3, Fresh.MailsIn(Path.Combine(dir, "home", ".config", "EmailSafe", "Output", "cli.pst")).Count);
        }

        // P16 on SQL Server: with an Enterprise licence (made here, in the test) the program's
        // settings take the run to SQL Server on this machine, as they take it to Access.
        [Fact]
        public void SqlServerProjectBacksUpWithEnterpriseLicence()
        {
            string settings = Path.Combine(dir, "settings");
            Settings.List.ApplicationPath = settings;
            Environment.SetEnvironmentVariable("SYDENO_SQLSERVER_DATA", Path.Combine(dir, "sql"));
            Directory.CreateDirectory(Path.Combine(dir, "sql"));
            Setting.CurrentDatabaseType = SydeNo.Database.DatabaseType.SQLServer;
            Setting.DatabaseConnectionString = "Server=localhost;Database=MCODevelopment;User=sa;Password=pw";
            Common.License.Base licence = new Common.License.Base();
            licence.Path = settings + "\\";
            string text = "Enterprise,Test,2099-12-31";
            licence.Load(text + "," + licence.Generate(text));
            licence.Save();
            SydeNo.Database.SQLServer.Connection.CurrentInstance = null;
            try
            {
                Start();
                MakeMsg(Path.Combine(dir, "src"), "one.msg", "One");

                string log = Run(main => Fresh.Call(main, "AddSource", Path.Combine(dir, "src")));

                Assert.Contains("1 messages exported", log);
                Assert.Equal(SydeNo.Database.DatabaseType.SQLServer, SydeNo.Database.ConnectionBase.SettingCurrentDatabaseType);
                Assert.True(File.Exists(Path.Combine(dir, "sql", "mcodevelopment.sqlite")));
            }
            finally
            {
                Common.License.Base.CurrentLicense = new Common.License.Base();
                SydeNo.Database.ConnectionBase.SettingCurrentDatabaseType = SydeNo.Database.DatabaseType.Access;
                SydeNo.Database.SQLServer.Connection.CurrentInstance = null;
            }
        }

        // L1, P5: the mails inside a zip are backed up as loose ones are, each recorded in the
        // database under a logical path naming the zip.
        [Fact]
        public void ZipMailsAreBackedUpUnderTheZipsPath()
        {
            Start();
            MakeMsg(Path.Combine(dir, "pack"), "Zipped 1.msg", "One");
            MakeMsg(Path.Combine(dir, "pack"), "Zipped 2.msg", "Two");
            string zip = Path.Combine(dir, "pack.zip");
            new ICSharpCode.SharpZipLib.Zip.FastZip().CreateZip(zip, Path.Combine(dir, "pack"), false, null);

            string log = Run(main => Fresh.Call(main, "AddSource", zip));

            Assert.Contains("2 messages exported", log);
            Assert.Equal(new[] { "One", "Two" }, Fresh.MailsIn(Directory.GetFiles(Output, "Backup *.pst").Single()).Select(m => m.Subject).OrderBy(s => s));
            Assert.Equal(1L, long.Parse(SydeNo.Database.ConnectionBase.Instance.ExecuteScalar(
                "SELECT COUNT(ID) FROM MESSAGE WHERE LOGICALPATH='" + zip + "\\Zipped 1.msg'").ToString()));
        }

        // MessageCopier walks only along the source's path, whole segment by segment, and never
        // into its own output store.
        [Fact]
        public void CopierStaysOnTheSourcePath()
        {
            MethodInfo isInRightPath = typeof(MessageCopier).GetMethod("IsInRightPath", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, bool> check = path => (bool)isInRightPath.Invoke(new MessageCopier(), new object[] { path, @"C:\A\B" });
            Assert.True(check(@"c:\a"));
            Assert.True(check(@"c:\a\b\c"));
            Assert.False(check(@"c:\x"));
            Assert.False(check(@"c:\a\b old"));
            Assert.False(check(@"c:\a\b old\c"));
            Assert.False(check(@"c:\a\b\MC added PST"));
            Assert.False(check(@"c:\a\b\Sync Issues"));
        }

        // The text tree refuses a file that would land outside the output folder.
        [Fact]
        public void TextTreeRefusesTargetOutsideTheOutputFolder()
        {
            Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
            File.WriteAllText(Path.Combine(dir, "x.txt"), "outside");
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.Combine(dir, "a", "b");
            try
            {
                Output.TextFolderTree tree = new Output.TextFolderTree();
                tree.Path = Path.Combine(dir, "a", "b", "out");
                MessageBase message = new TextFile(@"../../x.txt", @"../../x.txt");
                tree.Export(message);
                Assert.Equal("Error", message.Status);
                Assert.Contains("outside the output folder", message.ErrorMessage);
                Assert.Equal(1, tree.MessageErrorNumber);
            }
            finally { Environment.CurrentDirectory = cwd; }
        }
    }
}
