/*
 * Runs the main window of a backup tool: sources (files, folders, pasted text, mail profiles) are
 * queued, a shared collector manager processes them on another thread, and each message it meets
 * is exported and recorded. Start resets the output counters and creates the relation category
 * before the manager runs; Process then exports each message and links it to that category, and
 * Stop or the manager's stopped event restores the tool buttons. The job grid and the output tree
 * are rebuilt by DisplayJobs after almost every action and on each timer tick. Licence state
 * decides the caption, which menu items show, and how many messages may be exported.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;

using SydeNo.Iterating;
using SydeNo.Database;
using SydeNo.Messages;
using SydeNo.Output;
using Common.License;
using Dashboard;
using Job = SydeNo.Iterating.Job;
using PST = SydeNo.Output.PST;
using Filter = SydeNo.Messages.Filter;
using MessageRelation = SydeNo.Messages.MessageRelation;

namespace SydeNo
{
    public partial class Main : Form
    {
        /// <summary>
        /// Shared singleton; its events are hooked in Init and its Status decides whether Start
        /// does anything.
        /// </summary>
        private CollectorManager theManager = CollectorManager.Instance;
       
        /// <summary>
        /// Receives every message Process meets, including non-email ones, and writes it under the
        /// output path.
        /// </summary>
        private Output.Base TheTextExporter = new TextFolderTree();
        /// <summary>
        /// Receives email messages only; its MessageCount drives both the trial limit and the
        /// summary shown when a run stops.
        /// </summary>
        private PST PSToutputer = new PST();
        /// <summary>
        /// Created in Init; DisplayMessage writes to it, so no message can be displayed before Init
        /// has run.
        /// </summary>
        private UserLog userlog = null;

        /// <summary>
        /// Replaced by each Start; Process stores its ID on every relation, so Process needs a
        /// Start to have run first.
        /// </summary>
        RelationCategory OutputList = null;
        /// <summary>
        /// Once 100 email messages have been counted, IsOverLimit stops the run unless the licence
        /// is valid and not expired.
        /// </summary>
        private Int32 MaxiumMessageNumberForTrial = 100;

        #region Init
        /// <summary>
        /// Only builds the controls; event wiring and paths are set later, in Init, from the Load
        /// event.
        /// </summary>
        public Main()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Queues one path and starts a run; Start returns at once when a run is already going, so
        /// a source added mid-run just waits in the queue.
        /// </summary>
        private void AddSource(string fileorpath)
        {
            // A non-empty result is a message from the queue and is shown as a failure, but the
            // run is still attempted.
            String result = Queue.Instance.EnQueueFileOrDirctory(fileorpath);
            if (result != "") DisplayMessage(result,false);
            Start("");

            DisplayJobs();
        }
        /// <summary>
        /// Installs pasted text as a licence only when it contains a comma and "Lite" and no valid
        /// licence is loaded; otherwise nothing happens.
        /// </summary>
        private void InstallLicense(String text)
        {
            if (text.IndexOf(",")<0) return;
            if (text.IndexOf("Lite")<0) return;
            if (Common.License.Base.CurrentLicense.IsValid()) return;
            Common.License.Base license = new Common.License.Base();
            license.Path = Setting.PathDefault + "\\";
            license.Load(text);
            // The key must equal the one generated from the licence text, otherwise nothing is
            // saved and no message is shown.
            if (license.Generate(license.LicenseString) != license.Key) return ;

            license.Save();
            MessageBox.Show( "License installed", "SydeNo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Reinitialises the program so the newly saved licence is in effect.
            Program.Init();
        }
        /// <summary>
        /// Pastes sources: a file drop list queues each entry; plain text is first tried as a
        /// licence, then as a path, and otherwise saved as a file that is queued instead.
        /// </summary>
        private void AddSourceFromClipboard()
        {
            // A drop list that is null or empty (Mono reports one for plain text) counts as no files.
            StringCollection files = System.Windows.Forms.Clipboard.ContainsFileDropList() ? System.Windows.Forms.Clipboard.GetFileDropList() : null;
            if (files != null && files.Count > 0)
            {
                foreach (String name in files)
                {
                    AddSource(name);
                }
            }
            else
            {
                if (System.Windows.Forms.Clipboard.ContainsText())
                {
                    String text = System.Windows.Forms.Clipboard.GetText();

                    //Test and install Lite license key
                    InstallLicense(text);

                    // A pasted string that names an existing file or folder is queued as it is.
                    if (SydeNo.Messages.FileBase.IsValidFileOrDirecty(text))
                     {
                        AddSource(text);
                     }
                     else
                     {
                         // Any other text is written to a file first, so something is always
                         // queued for pasted text.
                         string file = SydeNo.Messages.TextFile.SavIntoPastedFFolder(text);
                         AddSource(file);
                     }
                } 
            }
        }
       
        private void Main_Load(object sender, System.EventArgs e)
        {
            Init();
        }
        /// <summary>
        /// Must run once before any job starts: it hooks the manager's events and points both
        /// exporters and the user log at the output path.
        /// </summary>
        public void Init()
        {
            SetMenuItemByLicenseType();

            this.Text = Caption();

            CheckItemSet.Instance.ProcessMessage +=new CheckItemSet.CheckMessageHandler(DisplayMessage);
            
            // Each message the manager meets goes to Process, errors go to DisplayMessage, and the
            // stop event goes to theManager_AfterStopped.
            theManager.CurrentJobType = CollectorManager.JobType.SourceToOutput;
            theManager.AfterStopped += new CollectorManager.Stopped(theManager_AfterStopped);
            theManager.AfterMetOneMessage += new CollectorManager.MetOneMessage(Process);
            
            theManager.AfterGotOneError +=new CollectorManager.Error(theManager_AfterGotOneError);
            
            TheTextExporter.Path = Setting.PathOutput;

            PSToutputer.Path = Setting.PathOutput;

            userlog = new Output.UserLog("User.log",Setting.PathOutput);
        }
        /// <summary>
        /// Runs the system check and fills the grid on the first activation only; later activations
        /// return at once while the check flag is set.
        /// </summary>
        private void Main_Activated(object sender, EventArgs e)
        {
            if (CheckItemSet.SelfCheckingAlreadyRun) return;

            SystemChecking();
            
            DisplayJobs();
        }
        /// <summary>
        /// The wait cursor stays on while the checks run, and their time and result are then copied
        /// into the settings.
        /// </summary>
        private void SystemChecking()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            CheckItemSet.Checking();
            Setting.SelfCheckTime = CheckItemSet.SettingSelfCheckTime;
            Setting.SelfCheckResult = CheckItemSet.SettingSelfCheckResult;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            
        }
        /// <summary>
        /// Only a valid Pro or Enterprise licence changes the menus; for any other licence the
        /// designer defaults stay, with the project menu hidden and "Buy Now!" visible.
        /// </summary>
        private void SetMenuItemByLicenseType()
        {
            if (Common.License.Base.CurrentLicense.IsValid() &&
                (Common.License.Base.CurrentLicense.LicenseType == "Pro" || Common.License.Base.CurrentLicense.LicenseType == "Enterprise"))
            {
                this.configDatabaseToolStripMenuItem.Visible = true;
                this.freeLicenseToolStripMenuItem.Visible = false;
            }
        }
        private String Caption()
        {
            System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            String  VersionString = version.ToString() ;
            string Tempname = Setting.ApplicationName+ ", SydeNo " + VersionString + "    [License: " + Common.License.Base.CurrentLicense.LicenseType + "]";

            // A trial licence is never marked "Invalid", but "Expired" is checked separately, so
            // one caption can carry both words.
            if (!Common.License.Base.CurrentLicense.IsValid() && Common.License.Base.CurrentLicense.LicenseType != "Trial")
               Tempname += " Invalid";
            if(Common.License.Base.CurrentLicense.IsExpired)
                Tempname += " Expired"; 

            return Tempname;
           
        }
        #endregion

       
        #region Processing with one file
        /// <summary>
        /// Runs for every message the manager meets; after the text export only email messages
        /// continue, through the trial limit, the duplicate check, the export and the relation
        /// record, in that order.
        /// </summary>
        protected void Process(MessageBase oneMessage)
        {
                    TheTextExporter.Export(oneMessage);

                    if (!(oneMessage is EMAIL)) return;
            
                    
                    // Once the limit is reached, each email is refused with an error message until
                    // the run has stopped.
                    if (IsOverLimit())
                    {
                        theManager_AfterGotOneError(String.Format("Trial version only {0} messages avaiable for backup", MaxiumMessageNumberForTrial));
                        // Process runs on a worker thread; Stop sets the tool buttons, so it runs on
                        // the form's thread.
                        if (this.InvokeRequired)
                            this.Invoke(new MethodInvoker(Stop));
                        else
                            Stop();
                        return;
                    }
                    
                    {
                        // A duplicate is skipped only when the unique-only setting is on; it is
                        // logged but neither exported nor linked.
                        if (Filter.Exist(oneMessage, OutputList) && Setting.UniqueOnly)
                        {
                            userlog.Write("Found dulicapte message: " + oneMessage.Name + " " + oneMessage.SourcePath);
                            return;
                        }

                        PSToutputer.Export(oneMessage);
                        
                        // A message the export marks as "Error" is reported and gets no relation
                        // record.
                        if (oneMessage.Status == "Error")
                        {
                            theManager_AfterGotOneError(oneMessage.ErrorMessage + ", " + oneMessage.LogicalPath);
                            return;//No need to build any relationship and save into database repository;
                        }
                        
                    }

                    // Links the message and its parent to the category created by the current
                    // Start.
                    MessageRelation r = new MessageRelation();
                    r.MessageID = oneMessage.ID;
                    r.ParentID = oneMessage.ParentID;

                    r.CategoryID = OutputList.ID;
                    r.Save();
             
        }
        /// <summary>
        /// Example: 99 exported messages returns false; at 100, an invalid or expired licence
        /// returns true and a valid, unexpired one returns false.
        /// </summary>
        private Boolean IsOverLimit()
        {
            if (PSToutputer.MessageCount < MaxiumMessageNumberForTrial) return false;
            if (Common.License.Base.CurrentLicense.IsValid() && !Common.License.Base.CurrentLicense.IsExpired) return false;
            return true;

        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Menu items and Tool bar events
        private void openFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonAddFile_Click(sender, e);
        }
        private void addFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonAddFolder_Click(sender, e);
        }
        /// <summary>
        /// Deletes the job or job item in the selected row; the last remaining row and the job the
        /// queue is currently using are both refused with a message.
        /// </summary>
        private void toolStripButtonDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (dataGridViewSource.Rows.Count  <= 1)
                {
                    DisplayMessage("Can not delete last job.",false);
                    return ;
                }
                
                if (dataGridViewSource.SelectedCells.Count == 0) return;

                Int32 theRow = dataGridViewSource.SelectedCells[0].RowIndex;
                // Column 4 holds the item ID and column 0 the job ID; an empty item ID means the
                // row is a whole job.
                String jobitemID = dataGridViewSource.Rows[theRow].Cells[4].Value.ToString();
                String jobID = dataGridViewSource.Rows[theRow].Cells[0].Value.ToString();

                if (Queue.Instance.CurrentJob.ID.ToString() == jobID)
                {
                    DisplayMessage("Can not delete current job.", false);
                    return;
                }

                if (jobitemID == "")
                    Job.Delete(Int64.Parse(jobID));
                else
                    JobItem.Delete(Int64.Parse(jobitemID));
              
                DisplayJobs();
            }
            catch (Exception ex) { Log.Add(ex); }

        }
        /// <summary>
        /// The file name is cleared so the dialog opens empty; each chosen file is queued and
        /// started one by one through AddSource, and empty names are skipped.
        /// </summary>
        private void toolStripButtonAddFile_Click(object sender, EventArgs e)
        {
            
            openFileDialog.FileName = "";
            openFileDialog.ShowDialog();
            foreach (String file in openFileDialog.FileNames)
            {
                if (file == "")
                    continue;
                else
                    AddSource(file);
            }
        }
        private void toolStripButtonAddFolder_Click(object sender, EventArgs e)
        {
            // Only an OK result queues the folder; a cancelled dialog adds nothing.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                AddSource(folderBrowserDialog.SelectedPath);
        }
        /// <summary>
        /// Each dropped path is queued through AddSource, which refreshes the grid for every path;
        /// the final refresh covers the whole drop.
        /// </summary>
        private void dataGridViewSource_DragDrop(object sender, DragEventArgs e)
        {
            Object[] fileList = (Object[])e.Data.GetData(DataFormats.FileDrop, true);
            foreach (Object file in fileList)
            {
                AddSource(file.ToString());

            }
            DisplayJobs();
        }
        private void dataGridViewSource_DragEnter(object sender, DragEventArgs e)
        {
            // Only a file list is accepted, as a copy: DragDrop reads one.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }
        private void webSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Setting.LinkforWebsite);
            }
            catch (Exception excp) { Log.Add(excp); }
        }
        private void loadLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LicenseForm license = new LicenseForm();
            license.ShowDialog();
        }
        /// <summary>
        /// The ID is shown and logged even when copying it to the clipboard fails, since that
        /// failure is ignored.
        /// </summary>
        private void getComputerUniqueIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string code = Common.License.UniqueID.GetCPUID();
            DisplayMessage("This computer unique ID is: [" + code + "]. Please send us this code for license. This code has been copy to the clipboard. ", true);
            try
            {
                Clipboard.SetText(code);
            }
            catch { }
        }
        /// <summary>
        /// Reinitialises the program after the dialog closes so that a changed project setting
        /// takes effect before the grid is reloaded.
        /// </summary>
        private void configDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormDatabase frm = new FormDatabase();
            frm.ShowDialog();
            Program.Init();
            DisplayJobs();
        }
        private void changeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormOptions frm = new FormOptions();
            frm.ShowDialog();
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void freeLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Setting.LinkforBuyNow);
            }
            catch (Exception excp) { Log.Add(excp); }
        }
        private void toolStripButtonRun_Click(object sender, System.EventArgs e)
        {
            Start("");
            DisplayJobs();
        }
        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonRun_Click(sender, e);
        }
        private void toolStripButtonStop_Click(object sender, System.EventArgs e)
        {
            Stop();
        }
        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonStop_Click(sender, e);
        }
        private void systemCheckingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SystemChecking();
        }
        /// <summary>
        /// After a Yes, replaces the project store: the "Access" case points the connection at a
        /// new file, while "SQLServer" deletes the current database; both then create a fresh one.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("All of data will be deleted, do you want to continue?", "SydeNo",MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                String type = Setting.CurrentDatabaseType.ToString();
                string conn = Setting.DatabaseConnectionString;
                switch (type)
                {
                    case "Access":
                        try
                        {
                          
                            SydeNo.Database.ConnectionString.Access c = new SydeNo.Database.ConnectionString.Access(conn);
                            // The new file keeps the old folder but takes a new GUID name with the
                            // .prj extension, so the old file is left in place.
                            c.DatabaseName = Path.GetDirectoryName(c.DatabaseName) + "\\" + Guid.NewGuid().ToString() + ".prj";
                            conn = c.ToString();
                            // The connection string is stored encrypted with the settings token,
                            // and the flag records that it must be decrypted before use.
                            conn = Common.Security.StringProtector.Encrypt(conn, Setting.Token);
                            Setting.DatabaseConnectionString = conn;
                            Setting.DatabaseConnectionStringIsEncrypted = true;

                          // The open connection is closed and cleared so the next use opens the
                          // new file.
                          SydeNo.Database.Access.Connection.CurrentInstance.Close();
                          SydeNo.Database.Access.Connection.CurrentInstance.Dispose();
                          SydeNo.Database.Access.Connection.CurrentInstance = null;
                        
                        }
                        catch (Exception ex) { Log.Add(ex); }
                        break;
                    case "SQLServer":
                        ConnectionBase.Instance.Delete();
                        break;
                }


                // Runs for either database type, and after an error in the "Access" case too,
                // since that error is only logged.
                ConnectionBase.Instance.Create();
                   
                
                Program.Init();
                this.DisplayJobs();
                this.Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Minimising hides the window and leaves only the tray icon, from which
        /// notifyIcon_MouseDoubleClick brings it back.
        /// </summary>
        private void Main_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized) return;

            this.Hide();
            this.notifyIcon.Visible = true;
        }
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Mono raises SizeChanged inside Show while the window manager still has the window
            // minimized; Main_SizeChanged would hide it again at once.
            SizeChanged -= Main_SizeChanged;
            Show();
            WindowState = FormWindowState.Normal;
            SizeChanged += Main_SizeChanged;
            this.Focus();
        }
        private void refreshToolStripMenuItem1_Click(object sender, EventArgs e)
        {
             
            DisplayJobs();
        }
        private void removeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.toolStripButtonDelete_Click(sender, e);
        }
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddSourceFromClipboard();
        }
        private void Main_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so key character 22, the control code typed with Ctrl+V, reaches
            // the form from any control and pastes sources.
            if (e.KeyChar == 22) this.AddSourceFromClipboard();
        }
        private void minimizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
        private void restoreWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both arguments are null; the handler does not read them.
            this.notifyIcon_MouseDoubleClick(null, null);
        }
        private void deleteSelectedRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonDelete_Click(sender, e);
        }
        /// <summary>
        /// Saves a new job with status "Disabled" and a name carrying the current time; it runs
        /// only once it has been enabled from the grid.
        /// </summary>
        private void toolStripButtonNewJob_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Job newJob = new Job(); 
            newJob.Status = "Disabled"; //only one valid job
            newJob.TimeCreated = DateTime.Now;
            newJob.Name = "New created job " + DateTime.Now.ToString();
            newJob.Save();
            DisplayJobs();
            DisplayMessage("Please click job name to change its", true);
            this.Cursor = Cursors.Default;
        }
        private void refreshMainWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DisplayJobs();
        }
        /// <summary>
        /// Reads the profile from a static field after the modal dialog closes; an empty name means
        /// nothing was chosen, so nothing is queued.
        /// </summary>
        private void addOutlookProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormOutlookProfile frm = new FormOutlookProfile();
            frm.ShowDialog();
            String name = FormOutlookProfile.SelectedProfile;
            if (name == "") return;
                Queue.Instance.EnQueueProfile(name);
                Start("");
                DisplayJobs();
        }
        private void toolStripButtonAddOutlook_Click(object sender, EventArgs e)
        {
            this.addOutlookProfileToolStripMenuItem_Click(sender, e);
        }
        /// <summary>
        /// The static JobID must be set before the form is created, since it is read from there;
        /// this needs a selected row, and without one the index throws.
        /// </summary>
        private void dataGridViewSource_DoubleClick(object sender, EventArgs e)
        {
            FormJobItem.JobID = Int64.Parse(dataGridViewSource.SelectedRows[0].Cells[0].Value.ToString());
            FormJobItem frm = new FormJobItem();
            frm.Show();
        }
        /// <summary>
        /// When a cell cannot be parsed, the error is logged and a job with whatever fields were
        /// already set is returned.
        /// </summary>
        private Job LoadFrom(int rowindex)
        {
            Job j = new Job();
            try
            {
                j.ID = Int64.Parse(dataGridViewSource.Rows[rowindex].Cells[0].Value.ToString());
                // This relies on the grid column order: 0 is ID, 1 is Status, 3 is Name, and 4 is
                // the item ID.
                j.Name = (String)dataGridViewSource.Rows[rowindex].Cells[3].Value;
                j.Status = (String)dataGridViewSource.Rows[rowindex].Cells[1].Value;
                j.TimeCreated = DateTime.Now;
            }
            catch (Exception ex) { Log.Add(ex); }
            return j;
        }
        private void pasteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.pasteToolStripMenuItem_Click(sender, e);
        }
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonNewJob_Click(sender, e);
        }
        private void runToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.toolStripButtonRun_Click(sender, e);
        }
        private void stopToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.toolStripButtonStop_Click(sender, e);
        }
        private void newJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonNewJob_Click(sender, e);
        }
        /// <summary>
        /// Fires every 180000 ms, as set in the designer: the collector limit is reset and the grid
        /// and tree are reloaded.
        /// </summary>
        private void timerJob_Tick(object sender, EventArgs e)
        {
            AdjustRunningThreadNumberByNumberOFFailure();
            DisplayJobs();
        }
        private static void AdjustRunningThreadNumberByNumberOFFailure()
        {
            // The limit is always set to 1, whatever the failure count.
            CollectorManager.MaxiumCollectorNumber = 1;
        }

        /// <summary>
        /// Enables the selected job and makes it the queue's current job, which
        /// toolStripButtonDelete_Click then refuses to delete.
        /// </summary>
        private void enableAJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewSource.Rows.Count == 0) return;
                if (dataGridViewSource.SelectedCells.Count == 0) return;

                Job j = LoadFrom(dataGridViewSource.SelectedCells[0].RowIndex);
                j.Enable();
                Queue.Instance.CurrentJob = j;
                DisplayJobs();
            }
            catch (Exception ex) { Log.Add(ex); }
        }
        private void enableAJobToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.enableAJobToolStripMenuItem_Click(sender, e);
        }
        private void commentForFreeLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.sydeno.example/blog/?p=20#respond");
            }
            catch (Exception ee) { Log.Add(ee); }
        }
        private void jobItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataGridViewSource_DoubleClick(sender, e);
        }
        private void jobItemsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.dataGridViewSource_DoubleClick(sender, e);
        }
        private void dataGridViewSource_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only the Name column (3) is saved. Edits in other columns are cancelled here and
                // in CellValidating; Mono keeps the typed text after CancelEdit, so the rows'
                // stored values are restored.
                if (e.ColumnIndex == 3)
                {
                    Job j = LoadFrom(e.RowIndex);
                    j.Name = dataGridViewSource.CurrentCell.Value.ToString();
                    j.Save();
                    // Rebinding inside the commit of an edit restarts that commit (Mono recurses
                    // until the stack overflows), so the grid is refreshed once the edit is over.
                    BeginInvoke(new MethodInvoker(DisplayJobs));
                }
                else
                {
                    dataGridViewSource.CancelEdit();
                    ((System.Data.DataTable)dataGridViewSource.DataSource).RejectChanges();
                }
            }
            catch (Exception ex) { Log.Add(ex); }
        }
        /// <summary>
        /// Edits outside the Name column are cancelled before they are committed, and
        /// dataGridViewSource_CellValueChanged also rejects them.
        /// </summary>
        private void dataGridViewSource_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != 3) dataGridViewSource.CancelEdit();
        }
        private void browseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            MessageExplorer frm = new MessageExplorer();
            frm.Show();
            this.Cursor = Cursors.Default;
        }
        private void toolStripButtonBrowser_Click(object sender, EventArgs e)
        {
            this.browseToolStripMenuItem_Click(sender, e);
        }
        #endregion

        #region Tree view

        /// <summary>
        /// Rebuilds the output tree from the given path two levels deep; any failure is logged and
        /// leaves the tree empty, since it is cleared first.
        /// </summary>
        private void DisplayTree(String path)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                treeViewOutput.Nodes.Clear();
                MessageBase rootMessage = MessageBase.Create(path);
                TreeNode tre = new TreeNode(path);

                // Static tree state is reset before each build, so the nodes from a previous build
                // are not reused.
                Outlook.TreeView.Reset();
                Outlook.TreeView.MaxLevel = 2;
                Outlook.TreeView.Iterating(rootMessage, tre);

                treeViewOutput.ImageList = Outlook.TreeIcons.Icons;
                treeViewOutput.Nodes.Add(tre);

                //Init and set the Tree View
                treeViewOutput.ExpandAll();
            }
            catch (Exception e)
            {
                Log.Add(e);

            }
            this.Cursor = Cursors.Default;

        }
        /// <summary>
        /// Nodes without a message in Tag are ignored; a file that exists on disk is opened through
        /// the shell, and any other message opens the message explorer at its source path.
        /// </summary>
        private void treeViewOutput_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag == null) return;

            this.Cursor = Cursors.WaitCursor;
            try
            {

                MessageBase message = (MessageBase)e.Node.Tag;
                if (message is FileBase)
                {
                    if (File.Exists(message.SourcePath))
                    {
                        System.Diagnostics.Process.Start(message.SourcePath);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }

                MessageExplorer frm = new MessageExplorer();
                // The static default folder is set after the form is created but before Show, when
                // the form reads it.
                MessageExplorer.DefaultFolder = message.SourcePath;
                frm.Show();

            }
            catch (Exception ex) { Log.Add(ex); }
            this.Cursor = Cursors.Default;

        }

        #endregion

        private void toolStripButtonWindowsExplorer_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Setting.PathOutput);
            }
            catch (Exception ex) { Log.Add(ex); }
        }
        /// <summary>
        /// Backs up the first available mail profile into an output file named after the profile;
        /// the user's answer sets the global unique-only flag that Process checks for every email.
        /// </summary>
        private void toolStripButtonClickOnce_Click(object sender, EventArgs e)
        {
            String name = SydeNo.Outlook.Profile.GetFirstAvailableProfile();
            if (name == "")
            {
                DisplayMessage("There is no Outlook profile available, please go to Control Panel->Main to create one", false);
                return;
            }
            String OutlookSourcePath = "OutlookProfile://" + name;
            Setting.UniqueOnly = MessageBox.Show("Do you want to backup unique email only?", "EmailSafe, SydeNo", MessageBoxButtons.YesNo) == DialogResult.Yes;

            String info = "Start to backup Outlook Profile [" + name + "],  " + (Setting.UniqueOnly ? "Unique email only." : "all of emails" );

            DisplayMessage(info, true);
            Queue.Instance.EnQueueProfile(OutlookSourcePath);
            Start("Backup " + name + " " + System.DateTime.Now.ToString("yyyyMMdd hh-mm-ss") + ".pst");
            DisplayJobs();
        }
        #region Pupload jobs
        /// <summary>
        /// Called on the form's thread, including by Process through Invoke; it stops the manager,
        /// clears the exporter and swaps which tool button is enabled.
        /// </summary>
        private void Stop()
        {
            try
            {
                theManager.Stop();
                this.PSToutputer.Clear();
                toolStripButtonStop.Enabled = false;
                toolStripButtonRun.Enabled = true;
            }
            catch (Exception e) { Log.Add(e); }
           
        }
        private void theManager_AfterGotOneError(String theError)
        {
            DisplayMessage(theError,false);
             
        }
        /// <summary>
        /// Every message goes both to the user log file and to the output panel; IsGood selects how
        /// the panel shows it.
        /// </summary>
        private void DisplayMessage(String theMessage,Boolean IsGood)
        {
            userlog.Write(theMessage);
            ucOutputMessage.Display(theMessage, IsGood);
             
        }
        /// <summary>
        /// Rebinds the grid to the stored job list and then reloads the output tree; an error in
        /// either is logged and the cursor is still restored.
        /// </summary>
        private void DisplayJobs()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The status label shows the manager's own text, so it reflects the run state each
                // time the grid is refreshed.
                this.toolStripLabelProcessInformation.Text = theManager.ToString();
                this.dataGridViewSource.DataSource = SydeNo.Database.Job.ShowList();
                // Widths are shares of the grid width with integer division: at a width of 679,
                // 679 / 100 is 6, so the columns get 30, 42, 96, 120, 42, 156, 72 and 42, which
                // leaves a remainder of 79.
                dataGridViewSource.Columns[0].Width = dataGridViewSource.Width / 100 * 5;
                dataGridViewSource.Columns[1].Width = dataGridViewSource.Width / 100 * 7;
                dataGridViewSource.Columns[2].Width = dataGridViewSource.Width / 100 * 16;
                dataGridViewSource.Columns[3].Width = dataGridViewSource.Width / 100 * 20;
                dataGridViewSource.Columns[4].Width = dataGridViewSource.Width / 100 * 7;
                dataGridViewSource.Columns[5].Width = dataGridViewSource.Width / 100 * 26;
                dataGridViewSource.Columns[6].Width = dataGridViewSource.Width / 100 * 12;
                dataGridViewSource.Columns[7].Width = dataGridViewSource.Width / 100 * 7;

                //Refresh output tree's items
                DisplayTree(Setting.PathOutput);
            }
            catch (Exception e) { Log.Add(e); }

            this.Cursor = Cursors.Default;

        }
        /// <summary>
        /// Cleans up the exporter and the mail connection on the thread that raised the event, then
        /// updates the controls on the form's thread through the JobStop delegate.
        /// </summary>
        private void theManager_AfterStopped(String theResult)
        {
            try
            {
                this.PSToutputer.Clear();
                Outlook.Connection.Instance.ClearUp();
                Outlook.Connection.Instance.Close();
                if (this.InvokeRequired)
                    this.Invoke(new JobStop(JobsAfterStopped), new object[] { theResult });
                else
                    JobsAfterStopped(theResult);
            }
            catch (Exception e) { Log.Add(e); }
        }
        /// <summary>
        /// Resets the tool buttons and adds the export count and output file to the result, or "No
        /// messages exported" when the count is 0.
        /// </summary>
        private void JobsAfterStopped(String theResult)
        {
            toolStripButtonRun.Enabled = true;
            toolStripButtonStop.Enabled = false;
            toolStripButtonStatus.Visible = false;
            this.PSToutputer.Clear();

            if (PSToutputer.MessageCount > 0)
                theResult += String.Format("{0} messages exported into [{1}]. Please double click user.log for backup detail.", PSToutputer.MessageCount, PSToutputer.FullName);
            else
                theResult += "No messages exported";

            DisplayMessage(theResult, true);
            DisplayJobs();
        }
        /// <summary>
        /// Marshals JobsAfterStopped, with its result text, onto the form's thread.
        /// </summary>
        public delegate void JobStop(String theResult);

        #endregion

        /// <summary>
        /// Does nothing while a run is going; an empty queue or a non-empty licence check message
        /// stops it with a message before any output state is touched.
        /// </summary>
        public void Start(string OutputfileName)
        {
            if (theManager.Status == CollectorManager.ManagerStatus.Running) return;
            if (Queue.Instance.Count == 0)
            {
                DisplayMessage("No waiting list in this job. Please add an file, folder, website or Outlook profile.", false);
                return;
            }
            String message = Dashboard.License.CheckEnterpriseLicense();
            if (message != "")
            {
                this.DisplayMessage(message, false);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            // The counters are reset here, so the trial limit and the final summary count only
            // this run.
            PSToutputer.MessageCount = 0;
            PSToutputer.MessageErrorNumber = 0;

            // An empty name gives "Backup " plus the current time and ".pst".
            if (OutputfileName == "")
                PSToutputer.Name = "Backup " + System.DateTime.Now.ToString("yyyyMMdd hh-mm-ss") + ".pst";
            else
                PSToutputer.Name = OutputfileName;

            // The category that Process links each exported message to; it is saved before the
            // manager starts, so every relation gets a valid ID.
            OutputList = new RelationCategory();
            OutputList.Name = PSToutputer.Name;
            OutputList.Save();

            theManager.Start();
            toolStripButtonStop.Enabled = true;
            toolStripButtonRun.Enabled = false;
            toolStripButtonStatus.Visible = true;

            DisplayMessage("Start to process...", true);

             
            this.Cursor = Cursors.Default;
        }

    }
}
