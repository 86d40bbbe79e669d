using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MsgKit;
using SydeNo.Database;
using Xunit;
using static SydeNo.Tests.Fresh;

namespace SydeNo.Tests
{
    public class ScreenTests
    {
        readonly string dir = NewDir();

        // Program.Init as the program runs it, on a fresh settings folder and a fresh database.
        void Start()
        {
            Fresh.Start(dir, dir);
        }

        // P1: the main window starts on a fresh folder: a caption with the licence, on first
        // activation the job grid from the Access file under the settings folder, the exporters
        // on the output folder.
        [Fact]
        public void StartShowsJobGridFromDefaultDatabase()
        {
            Start();
            using (Main main = new Main())
            {
                main.Show();
                // Xvfb has no window manager to activate the window.
                typeof(Main).GetMethod("Main_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });
                Assert.Contains("EmailSafe, SydeNo 3.9.0.0    [License: Trial]", main.Text);
                Assert.Equal("Job Name", Get<DataGridView>(main, "dataGridViewSource").Columns[3].HeaderText);
                Assert.True(File.Exists(Path.Combine(dir, "EmailSafe.prj")));
                Assert.Equal(Path.Combine(dir, "Output"), Get<Output.PST>(main, "PSToutputer").Path);
            }
        }

        // P15: the output folder chosen in Options is the one the next start hands to the exporters;
        // an empty one keeps it.
        [Fact]
        public void OptionsOutputFolderUsedAfterRestart()
        {
            Start();
            string output = Path.Combine(dir, "Elsewhere");
            foreach (string chosen in new[] { output, "" })
                using (FormOptions options = new FormOptions())
                {
                    options.Show();
                    Get<TextBox>(options, "textBoxOutput").Text = chosen;
                    Get<Button>(options, "buttonOK").PerformClick();
                }
            Start();
            using (Main main = new Main())
            {
                main.Init();
                Assert.Equal(output, Get<Output.PST>(main, "PSToutputer").Path);
            }
            Assert.True(Directory.Exists(output));
        }

        // P16: a server that cannot be reached fails the test with its error; OK saves the choice
        // encrypted, and the next start hands it to the library.
        [Fact]
        public void DatabaseTestReportsErrorAndOkSavesForNextStart()
        {
            Start();
            using (FormDatabase form = new FormDatabase())
            {
                form.Show();
                Get<RadioButton>(form, "radioButtonSQLServer").Checked = true;
                Get<TextBox>(form, "textBoxServer").Text = "db.example.invalid";
                Get<TextBox>(form, "textBoxDatabase").Text = "Backup";
                Get<Button>(form, "buttonTest").PerformClick();
                Label result = Get<Label>(form, "labelResult");
                Assert.NotEqual("", result.Text);
                Assert.NotEqual("Connection succeeded.", result.Text);
                Assert.Equal(Color.Red, result.ForeColor);
                Get<Button>(form, "buttonOK").PerformClick();
            }
            Assert.DoesNotContain("db.example.invalid", File.ReadAllText(Path.Combine(dir, "Setting.txt")));
            Start();
            Assert.Equal(DatabaseType.SQLServer, ConnectionBase.SettingCurrentDatabaseType);
            Assert.StartsWith("Server=db.example.invalid;Database=Backup;", ConnectionBase.SettingDatabaseConnectionString);
        }

        // P17: each Reset Project (answered Yes) makes a new Access file in the settings folder,
        // the second one parsing the connection string the first stored encrypted.
        [Fact]
        public void ResetProjectTwiceMakesNewFilesInSettingsFolder()
        {
            Start();
            using (Main main = new Main())
            using (System.Windows.Forms.Timer yes = new System.Windows.Forms.Timer())
            {
                main.Show();
                yes.Interval = 200;
                yes.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                    if (box != null) box.DialogResult = DialogResult.Yes;
                };
                yes.Start();
                MethodInfo reset = typeof(Main).GetMethod("resetToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                reset.Invoke(main, new object[] { null, EventArgs.Empty });
                reset.Invoke(main, new object[] { null, EventArgs.Empty });
            }
            Assert.Equal(3, Directory.GetFiles(dir, "*.prj").Length);
            Assert.StartsWith("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir, ConnectionBase.SettingDatabaseConnectionString);
        }

        // P11: a queued file is listed among the current job's items.
        [Fact]
        public void JobItemsListQueuedFile()
        {
            Start();
            string file = Path.Combine(dir, "note.txt");
            File.WriteAllText(file, "hello");
            Assert.Equal("", Queue.Instance.EnQueueFileOrDirctory(file));
            FormJobItem.JobID = Queue.Instance.CurrentJob.ID;
            using (FormJobItem form = new FormJobItem())
            {
                form.Show();
                DataGridView grid = Get<DataGridView>(form, "dataGridViewJobItem");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Contains("note.txt", grid.Rows[0].Cells["Path"].Value.ToString());
            }
        }

        // P13: the explorer walks a folder down to a mail and shows its headers and body.
        [Fact]
        public void ExplorerShowsSelectedMailText()
        {
            Start();
            Directory.CreateDirectory(Path.Combine(dir, "mail"));
            using (Email email = new Email(new Sender("bob@example.com", "Bob"), "Quarterly report"))
            {
                email.Recipients.AddTo("ann@example.com", "Ann");
                email.BodyText = "Hello Ann";
                email.Save(Path.Combine(dir, "mail", "report.msg"));
            }
            MessageExplorer.DefaultFolder = Path.Combine(dir, "mail");
            using (MessageExplorer explorer = new MessageExplorer())
            {
                explorer.Show();
                System.Windows.Forms.TreeView tree = Get<System.Windows.Forms.TreeView>(explorer, "treeViewMessage");
                TreeNode mail = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag is Messages.EMAIL);
                tree.SelectedNode = mail;
                string text = Get<TextBox>(explorer, "textBoxMessage").Text;
                Assert.Contains("Subject: Quarterly report", text);
                Assert.Contains("Hello Ann", text);
            }
        }

        // P5: a worker's message reaches the strip through the control's own thread, in red when bad.
        [Fact]
        public void MessageStripTakesWorkerMessages()
        {
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                using (Form form = new Form())
                {
                    UCOutputMessage strip = new UCOutputMessage();
                    form.Controls.Add(strip);
                    form.Show();
                    Exception error = null;
                    Thread worker = new Thread(() => { try { strip.Display("Copy failed", false); } catch (Exception e) { error = e; } });
                    worker.Start();
                    worker.Join();
                    Application.DoEvents();
                    Assert.Null(error);
                    RichTextBox box = Get<RichTextBox>(strip, "textMessages");
                    Assert.Contains("Copy failed", box.Text);
                    box.Select(box.Text.IndexOf("Copy failed"), 4);
                    Assert.Equal(Color.Red, box.SelectionColor);
                }
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
        }
    }
}
