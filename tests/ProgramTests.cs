using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MsgKit;
using Redemption;
using SydeNo.Iterating;
using SydeNo.Messages;
using Xunit;
using static SydeNo.Tests.Fresh;

namespace SydeNo.Tests
{
    // EmailSafe.exe's screens and command line as the user drives them.
    public class ProgramTests : ProgramFolder
    {
        // Runs act on the UI thread's timer while a dialog is up, once the first form of type T shows.
        static System.Windows.Forms.Timer OnOpen<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                act(form);
            };
            timer.Start();
            return timer;
        }

        static Form MessageBoxOpen()
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
        }

        // A PST with one mail in Inbox and one in Inbox\Projects, made with the stand-in.
        string MakePst(string name)
        {
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name + ".pst");
            RDOPstStore store = Outlook.Connection.Instance.Add(path, true);
            RDOFolder inbox = store.IPMRootFolder.Folders.Add("Inbox");
            foreach (RDOFolder folder in new[] { inbox, inbox.Folders.Add("Projects") })
            {
                string msg = Path.Combine(dir, folder.Name + ".msg");
                using (Email email = new Email(new Sender("bob@example.com", "Bob"), "Mail in " + folder.Name))
                {
                    email.Recipients.AddTo("ann@example.com", "Ann");
                    email.BodyText = "Hello";
                    email.Save(msg);
                }
                RDOMail mail = folder.Items.Add("IPM.Note");
                Outlook.Connection.GetBy(msg).CopyTo(mail);
                mail.Save();
            }
            Outlook.Connection.Instance.Remove(path);
            return path;
        }

        string MakeProfile(string name)
        {
            Outlook.Profile.CreateProfile(name);
            File.WriteAllLines(Path.Combine(dir, "profiles", name + ".profile"), new[] { MakePst("mail") });
            return name;
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode below in All(node.Nodes)) yield return below;
            }
        }

        // P2: help takes one argument, PST browsing two with a case-sensitive /OpenPST second,
        // backup three with /Backup third.
        [Fact]
        public void CommandLineModes()
        {
            Type program = typeof(Main).Assembly.GetType("SydeNo.Program");
            Func<string, string[], bool> mode = (name, args) =>
                (bool)program.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            Assert.True(mode("IsHelp", new[] { "/?" }));
            Assert.False(mode("IsHelp", new[] { "/?", "/OpenPST" }));
            Assert.True(mode("IsOpenPST", new[] { "mail.pst", "/OpenPST" }));
            Assert.False(mode("IsOpenPST", new[] { "mail.pst", "/openpst" }));
            Assert.False(mode("IsOpenPST", new[] { "mail.pst /OpenPST" }));
            Assert.True(mode("IsArchive", new[] { "src", "target.pst", "/Backup" }));
            Assert.False(mode("IsArchive", new[] { "src", "/Backup", "target.pst" }));
            Assert.False(mode("IsArchive", new[] { "src", "target.pst" }));
        }

        // P11: a new job comes in Disabled; Enable enables that job only, keeping its name; an edit
        // of another cell is undone; an edit of its Job Name cell renames it, and only that; Delete
        // refuses the current job and removes another.
        [Fact]
        public void GridNewEnableRenameDelete()
        {
            Start();
            using (Main main = new Main())
            {
                main.Show();
                Call(main, "Main_Activated", main, EventArgs.Empty);
                DataGridView grid = Get<DataGridView>(main, "dataGridViewSource");
                Func<string, DataGridViewRow> row = name => grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[3].Value.ToString().StartsWith(name));
                Call(main, "toolStripButtonNewJob_Click", null, EventArgs.Empty);
                Assert.Equal("Disabled", row("New created job").Cells[1].Value);

                grid.CurrentCell = row("New created job").Cells[3];
                Call(main, "enableAJobToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Enabled", row("New created job").Cells[1].Value.ToString().Trim());
                Assert.Equal("Disabled", row(Job.DefaultJobName).Cells[1].Value.ToString().Trim());

                // Typing into another column is undone when the cell is left.
                grid.CurrentCell = row("New created job").Cells[1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "Hacked";
                grid.CurrentCell = row("New created job").Cells[3];
                Application.DoEvents();
                Assert.Equal("Enabled", row("New created job").Cells[1].Value.ToString().Trim());

                grid.CurrentCell = row("New created job").Cells[3];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "Mail 2026";
                grid.EndEdit();
                Application.DoEvents();
                Assert.Equal("Enabled", row("Mail 2026").Cells[1].Value.ToString().Trim());

                RichTextBox messages = Get<RichTextBox>(Get<UCOutputMessage>(main, "ucOutputMessage"), "textMessages");
                grid.CurrentCell = row("Mail 2026").Cells[3];
                Call(main, "toolStripButtonDelete_Click", null, EventArgs.Empty);
                Assert.Contains("Can not delete current job.", messages.Text);
                grid.CurrentCell = row(Job.DefaultJobName).Cells[3];
                Call(main, "toolStripButtonDelete_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Mail 2026" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
            }
        }

        // P3: /OpenPST shows the PST's folders and mails in the message explorer.
        [Fact]
        public void OpenPstShowsItsFoldersAndMails()
        {
            Start();
            string pst = MakePst("mail");
            MessageExplorer.DefaultFolder = pst;
            using (MessageExplorer explorer = new MessageExplorer())
            {
                explorer.Display(pst);
                explorer.Show();
                List<string> nodes = All(Get<System.Windows.Forms.TreeView>(explorer, "treeViewMessage").Nodes).Select(n => n.Text).ToList();
                Assert.Contains(nodes, n => n.StartsWith("Inbox"));
                Assert.Contains(nodes, n => n.StartsWith("Projects"));
                Assert.Contains(nodes, n => n.Contains("Mail in Projects"));
                Assert.Contains(nodes, n => n.Contains("Mail in Inbox"));
            }
        }

        // P7: the profile dialog lists the profile and its folders with counts; the folder picked
        // is the one queued, and the run backs up that folder only.
        [Fact]
        public void OutlookProfileFolderPickedIsTheOneBackedUp()
        {
            Start();
            MakeProfile("Work");
            List<string> profiles = null, folders = null;
            using (Main main = new Main())
            using (OnOpen<FormOutlookProfile>(form =>
            {
                ListBox list = Get<ListBox>(form, "listBoxProfile");
                profiles = list.Items.Cast<string>().ToList();
                list.SelectedItem = "Work";
                Call(form, "listBoxProfile_Click", list, EventArgs.Empty);
                System.Windows.Forms.TreeView tree = Get<System.Windows.Forms.TreeView>(form, "treeViewFolder");
                folders = All(tree.Nodes).Select(n => n.Text).ToList();
                TreeNode projects = All(tree.Nodes).Single(n => n.Text.StartsWith("Projects"));
                Call(form, "treeViewFolder_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(projects, MouseButtons.Left, 1, 0, 0));
                Get<Button>(form, "buttonOK").PerformClick();
            }))
            {
                main.Init();
                WaitForStop(() => Call(main, "addOutlookProfileToolStripMenuItem_Click", null, EventArgs.Empty));
            }
            Assert.Contains("Work", profiles);
            Assert.Contains("Inbox(1)", folders);
            Assert.Contains("Projects(1)", folders);
            Assert.Equal("OutlookProfile://Work/mail/Inbox/Projects", FormOutlookProfile.SelectedProfile);
            Assert.Equal(new[] { "Mail in Projects" }, MailsIn(Directory.GetFiles(Output, "Backup *.pst").Single()).Select(m => m.Subject));
        }

        // P6, P7: a folder dialog cancelled on the folder chosen before, and the profile dialog
        // cancelled, queue nothing and start no run, though the job has an item waiting.
        [Fact]
        public void CancelledAddFolderOrProfileStartsNoRun()
        {
            Start();
            File.WriteAllText(Path.Combine(dir, "note.txt"), "waiting");
            Queue.Instance.EnQueueFileOrDirctory(Path.Combine(dir, "note.txt"));
            using (Main main = new Main())
            {
                main.Init();
                Get<FolderBrowserDialog>(main, "folderBrowserDialog").SelectedPath = dir;
                using (OnOpen<Form>(form => form.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick()))
                    Call(main, "toolStripButtonAddFolder_Click", null, EventArgs.Empty);
                using (OnOpen<FormOutlookProfile>(form => Get<Button>(form, "buttonCancel").PerformClick()))
                    Call(main, "addOutlookProfileToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(CollectorManager.ManagerStatus.Ready, CollectorManager.Instance.Status);
                Assert.Equal(1, Queue.Instance.Count);
            }
        }

        // P8: ClickOnce says so when there is no profile; with one it asks Unique only and backs
        // the profile up into "Backup <profile> <time>.pst" in the source's folders.
        [Fact]
        public void ClickOnceBacksUpTheDefaultProfile()
        {
            Start();
            using (Main main = new Main())
            {
                main.Init();
                Call(main, "toolStripButtonClickOnce_Click", null, EventArgs.Empty);
                Assert.Contains("There is no Outlook profile available", File.ReadAllText(Path.Combine(Output, "User.log")));

                MakeProfile("Work");
                File.WriteAllText(Path.Combine(dir, "profiles", "Default"), "Work");
                string asked = null;
                using (System.Windows.Forms.Timer yes = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    yes.Tick += delegate
                    {
                        Form box = MessageBoxOpen();
                        if (box == null) return;
                        asked = box.Text;
                        box.DialogResult = DialogResult.Yes;
                    };
                    yes.Start();
                    WaitForStop(() => Call(main, "toolStripButtonClickOnce_Click", null, EventArgs.Empty));
                }
                Assert.Equal("EmailSafe, SydeNo", asked);
                Assert.True(Setting.UniqueOnly);
            }
            string pst = Directory.GetFiles(Output, "Backup Work *.pst").Single();
            Assert.Equal(new[] { @"Inbox", @"Inbox\Projects" }, MailsIn(pst).Select(m => m.Folder).OrderBy(f => f));
        }

        // P12: after a run the output tree lists the PST written; double-click on a folder in it
        // opens the message explorer there.
        [Fact]
        public void OutputTreeListsTheRunAndOpensExplorer()
        {
            Start();
            string pst = MakePst("mail");
            using (Main main = new Main())
            {
                main.Show();
                WaitForStop(() => Call(main, "AddSource", pst));
                System.Windows.Forms.TreeView tree = Get<System.Windows.Forms.TreeView>(main, "treeViewOutput");
                string written = Path.GetFileName(Directory.GetFiles(Output, "Backup *.pst").Single());
                Assert.Contains(All(tree.Nodes), n => n.Text.Contains(written));
                TreeNode folder = All(tree.Nodes).First(n => n.Tag is MessageBase && !(n.Tag is FileBase));
                Call(main, "treeViewOutput_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(folder, MouseButtons.Left, 2, 0, 0));
                MessageExplorer explorer = Application.OpenForms.OfType<MessageExplorer>().Single();
                Assert.Equal(((MessageBase)folder.Tag).SourcePath, MessageExplorer.DefaultFolder);
                Assert.Equal("Message Explorer - " + MessageExplorer.DefaultFolder, explorer.Text);
                explorer.Close();
            }
        }

        // The X windows named so that xdotool sees on screen, from outside the process, once
        // some are (or none is, as asked), pumping the UI thread for up to 10 s.
        static string WindowsOnScreen(string name, bool shown)
        {
            string found = null;
            for (int i = 0; i < 20 && (found == null || (found != "") != shown); i++)
            {
                Pump(500);
                ProcessStartInfo info = new ProcessStartInfo("xdotool", "search --onlyvisible --name \"" + name + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
                using (Process xdotool = Process.Start(info))
                {
                    found = xdotool.StandardOutput.ReadToEnd().Trim();
                    xdotool.WaitForExit();
                }
            }
            return found;
        }

        // P20: minimizing by the window manager hides the real window behind the tray icon; its
        // double-click brings it back, twice in a row.
        [Fact]
        public void MinimizeHidesToTrayAndDoubleClickRestores()
        {
            Start();
            // Mono minimizes a window only through an EWMH window manager.
            using (Process openbox = Process.Start("openbox"))
            using (Main main = new Main())
            {
                try
                {
                    // The window manager settles first: a window it finds already mapped at its
                    // start can be left unmapped.
                    Pump(1000);
                    main.Show();
                    string window = WindowsOnScreen("^EmailSafe, SydeNo", true);
                    Assert.NotEqual("", window);
                    for (int round = 0; round < 2; round++)
                    {
                        Process.Start("xdotool", "windowminimize " + window).WaitForExit();
                        Assert.Equal("", WindowsOnScreen("^EmailSafe, SydeNo", false));
                        Assert.True(Get<NotifyIcon>(main, "notifyIcon").Visible);
                        Call(main, "notifyIcon_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                        Assert.Equal(window, WindowsOnScreen("^EmailSafe, SydeNo", true));
                        Assert.True(main.Visible);
                        Assert.Equal(FormWindowState.Normal, main.WindowState);
                    }
                }
                finally { openbox.Kill(); }
            }
        }

        // P21: the timer's tick sets the worker count back to 1 and shows jobs added meanwhile.
        [Fact]
        public void TimerTickResetsWorkersAndRefreshesGrid()
        {
            Start();
            using (Main main = new Main())
            {
                main.Show();
                Call(main, "Main_Activated", main, EventArgs.Empty);
                CollectorManager.MaxiumCollectorNumber = 4;
                new Job { Name = "Added elsewhere", Status = "Disabled", TimeCreated = DateTime.Now }.Save();
                Call(main, "timerJob_Tick", null, EventArgs.Empty);
                Assert.Equal(1, CollectorManager.MaxiumCollectorNumber);
                Assert.Contains(Get<DataGridView>(main, "dataGridViewSource").Rows.Cast<DataGridViewRow>(), r => "Added elsewhere".Equals(r.Cells[3].Value));
            }
        }

        // P22: the dialog opens, modal, on the address given. (Mono's WebBrowser has no engine here
        // (no gluezilla): Navigate starts but nothing loads, so only the opening is checked.)
        [Fact]
        public void DisplayUrlOpensDialogOnAddress()
        {
            string shown = null;
            using (OnOpen<FormDisplayURL>(form => { shown = form.Modal + " " + form.Text + " " + FormDisplayURL.URL; form.Close(); }))
                FormDisplayURL.Display("http://127.0.0.1:9/buy");
            Assert.Equal("True License http://127.0.0.1:9/buy", shown);
        }
    }
}
