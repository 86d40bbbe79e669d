namespace SydeNo
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.freeLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addOutlookProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.enableAJobToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshMainWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jobItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getComputerUniqueIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commentForFreeLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemCheckingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dEMOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonClickOnce = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRun = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCreateNewJob = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemve = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddOutlook = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWindowsExplorer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBrowser = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripStatus = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonStatus = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelProcessInformation = new System.Windows.Forms.ToolStripLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridViewSource = new System.Windows.Forms.DataGridView();
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.newJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableAJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.jobItemsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.minimizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewOutput = new System.Windows.Forms.TreeView();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerJob = new System.Windows.Forms.Timer(this.components);
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerOutput = new System.Windows.Forms.SplitContainer();
            this.label2 = new System.Windows.Forms.Label();
            this.qqqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ucOutputMessage = new UCOutputMessage();
            this.menuStripMain.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.toolStripStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSource)).BeginInit();
            this.contextMenuStripGrid.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerOutput.Panel1.SuspendLayout();
            this.splitContainerOutput.Panel2.SuspendLayout();
            this.splitContainerOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.AutoSize = false;
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.freeLicenseToolStripMenuItem,
            this.fileToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.optionToolStripMenuItem,
            this.licenseToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.dEMOToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(941, 24);
            this.menuStripMain.TabIndex = 0;
            this.menuStripMain.Text = "menuStrip1";
            // 
            // freeLicenseToolStripMenuItem
            // 
            this.freeLicenseToolStripMenuItem.Name = "freeLicenseToolStripMenuItem";
            this.freeLicenseToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.freeLicenseToolStripMenuItem.Text = "Buy Now!";
            this.freeLicenseToolStripMenuItem.Click += new System.EventHandler(this.freeLicenseToolStripMenuItem_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFilesToolStripMenuItem,
            this.addFolderToolStripMenuItem,
            this.addOutlookProfileToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openFilesToolStripMenuItem
            // 
            this.openFilesToolStripMenuItem.Name = "openFilesToolStripMenuItem";
            this.openFilesToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.openFilesToolStripMenuItem.Text = "Add File(s)";
            this.openFilesToolStripMenuItem.Click += new System.EventHandler(this.openFilesToolStripMenuItem_Click);
            // 
            // addFolderToolStripMenuItem
            // 
            this.addFolderToolStripMenuItem.Name = "addFolderToolStripMenuItem";
            this.addFolderToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.addFolderToolStripMenuItem.Text = "Add Folder";
            this.addFolderToolStripMenuItem.Click += new System.EventHandler(this.addFolderToolStripMenuItem_Click);
            // 
            // addOutlookProfileToolStripMenuItem
            // 
            this.addOutlookProfileToolStripMenuItem.Name = "addOutlookProfileToolStripMenuItem";
            this.addOutlookProfileToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.addOutlookProfileToolStripMenuItem.Text = "Add Outlook Profile";
            this.addOutlookProfileToolStripMenuItem.Click += new System.EventHandler(this.addOutlookProfileToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.newToolStripMenuItem,
            this.pasteToolStripMenuItem1,
            this.enableAJobToolStripMenuItem1,
            this.deleteSelectedRecordToolStripMenuItem,
            this.refreshMainWindowToolStripMenuItem,
            this.jobItemsToolStripMenuItem});
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(36, 20);
            this.searchToolStripMenuItem.Text = "&Job";
            // 
            // runToolStripMenuItem
            // 
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.runToolStripMenuItem.Text = "&Run";
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.stopToolStripMenuItem.Text = "&Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Size = new System.Drawing.Size(157, 22);
            this.pasteToolStripMenuItem1.Text = "Paste a job";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click);
            // 
            // enableAJobToolStripMenuItem1
            // 
            this.enableAJobToolStripMenuItem1.Name = "enableAJobToolStripMenuItem1";
            this.enableAJobToolStripMenuItem1.Size = new System.Drawing.Size(157, 22);
            this.enableAJobToolStripMenuItem1.Text = "Enable a job";
            this.enableAJobToolStripMenuItem1.Click += new System.EventHandler(this.enableAJobToolStripMenuItem1_Click);
            // 
            // deleteSelectedRecordToolStripMenuItem
            // 
            this.deleteSelectedRecordToolStripMenuItem.Name = "deleteSelectedRecordToolStripMenuItem";
            this.deleteSelectedRecordToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.deleteSelectedRecordToolStripMenuItem.Text = "Delete";
            this.deleteSelectedRecordToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedRecordToolStripMenuItem_Click);
            // 
            // refreshMainWindowToolStripMenuItem
            // 
            this.refreshMainWindowToolStripMenuItem.Name = "refreshMainWindowToolStripMenuItem";
            this.refreshMainWindowToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.refreshMainWindowToolStripMenuItem.Text = "Refresh";
            this.refreshMainWindowToolStripMenuItem.Click += new System.EventHandler(this.refreshMainWindowToolStripMenuItem_Click);
            // 
            // jobItemsToolStripMenuItem
            // 
            this.jobItemsToolStripMenuItem.Name = "jobItemsToolStripMenuItem";
            this.jobItemsToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.jobItemsToolStripMenuItem.Text = "Show job items";
            this.jobItemsToolStripMenuItem.Click += new System.EventHandler(this.jobItemsToolStripMenuItem_Click);
            // 
            // optionToolStripMenuItem
            // 
            this.optionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeToolStripMenuItem,
            this.configDatabaseToolStripMenuItem,
            this.resetToolStripMenuItem});
            this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
            this.optionToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.optionToolStripMenuItem.Text = "Option";
            // 
            // changeToolStripMenuItem
            // 
            this.changeToolStripMenuItem.Name = "changeToolStripMenuItem";
            this.changeToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.changeToolStripMenuItem.Text = "Options";
            this.changeToolStripMenuItem.Click += new System.EventHandler(this.changeToolStripMenuItem_Click);
            // 
            // configDatabaseToolStripMenuItem
            // 
            this.configDatabaseToolStripMenuItem.Name = "configDatabaseToolStripMenuItem";
            this.configDatabaseToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.configDatabaseToolStripMenuItem.Text = "Config Project";
            this.configDatabaseToolStripMenuItem.Visible = false;
            this.configDatabaseToolStripMenuItem.Click += new System.EventHandler(this.configDatabaseToolStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.resetToolStripMenuItem.Text = "Reset Project";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // licenseToolStripMenuItem
            // 
            this.licenseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadLicenseToolStripMenuItem,
            this.getComputerUniqueIDToolStripMenuItem,
            this.commentForFreeLicenseToolStripMenuItem});
            this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
            this.licenseToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.licenseToolStripMenuItem.Text = "License";
            // 
            // loadLicenseToolStripMenuItem
            // 
            this.loadLicenseToolStripMenuItem.Name = "loadLicenseToolStripMenuItem";
            this.loadLicenseToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.loadLicenseToolStripMenuItem.Text = "Install";
            this.loadLicenseToolStripMenuItem.Click += new System.EventHandler(this.loadLicenseToolStripMenuItem_Click);
            // 
            // getComputerUniqueIDToolStripMenuItem
            // 
            this.getComputerUniqueIDToolStripMenuItem.Name = "getComputerUniqueIDToolStripMenuItem";
            this.getComputerUniqueIDToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.getComputerUniqueIDToolStripMenuItem.Text = "Get Computer Unique ID";
            this.getComputerUniqueIDToolStripMenuItem.Click += new System.EventHandler(this.getComputerUniqueIDToolStripMenuItem_Click);
            // 
            // commentForFreeLicenseToolStripMenuItem
            // 
            this.commentForFreeLicenseToolStripMenuItem.Name = "commentForFreeLicenseToolStripMenuItem";
            this.commentForFreeLicenseToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.commentForFreeLicenseToolStripMenuItem.Text = "Comment for free license";
            this.commentForFreeLicenseToolStripMenuItem.Click += new System.EventHandler(this.commentForFreeLicenseToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.webSiteToolStripMenuItem,
            this.systemCheckingToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // webSiteToolStripMenuItem
            // 
            this.webSiteToolStripMenuItem.Name = "webSiteToolStripMenuItem";
            this.webSiteToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.webSiteToolStripMenuItem.Text = "Web site";
            this.webSiteToolStripMenuItem.Click += new System.EventHandler(this.webSiteToolStripMenuItem_Click);
            // 
            // systemCheckingToolStripMenuItem
            // 
            this.systemCheckingToolStripMenuItem.Name = "systemCheckingToolStripMenuItem";
            this.systemCheckingToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.systemCheckingToolStripMenuItem.Text = "System Checking";
            this.systemCheckingToolStripMenuItem.Click += new System.EventHandler(this.systemCheckingToolStripMenuItem_Click);
            // 
            // dEMOToolStripMenuItem
            // 
            this.dEMOToolStripMenuItem.Name = "dEMOToolStripMenuItem";
            this.dEMOToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.dEMOToolStripMenuItem.Text = "Demo";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 3;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            this.openFileDialog.Multiselect = true;
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(128, 128);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClickOnce,
            this.toolStripSeparator2,
            this.toolStripButtonRun,
            this.toolStripButtonStop,
            this.toolStripSeparator4,
            this.toolStripButtonCreateNewJob,
            this.toolStripButtonRemve,
            this.toolStripSeparator1,
            this.toolStripButtonAddFile,
            this.toolStripButtonAddFolder,
            this.toolStripButtonAddOutlook,
            this.toolStripButtonWindowsExplorer,
            this.toolStripButtonBrowser});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(941, 64);
            this.toolStrip.TabIndex = 21;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonClickOnce
            // 
            this.toolStripButtonClickOnce.AutoSize = false;
            this.toolStripButtonClickOnce.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonClickOnce.Image")));
            this.toolStripButtonClickOnce.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClickOnce.Name = "toolStripButtonClickOnce";
            this.toolStripButtonClickOnce.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonClickOnce.Text = "ClickOnce";
            this.toolStripButtonClickOnce.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonClickOnce.ToolTipText = "Click Once to backup your email";
            this.toolStripButtonClickOnce.Click += new System.EventHandler(this.toolStripButtonClickOnce_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 64);
            // 
            // toolStripButtonRun
            // 
            this.toolStripButtonRun.AutoSize = false;
            this.toolStripButtonRun.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRun.Image")));
            this.toolStripButtonRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRun.Name = "toolStripButtonRun";
            this.toolStripButtonRun.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonRun.Text = "Run";
            this.toolStripButtonRun.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRun.Click += new System.EventHandler(this.toolStripButtonRun_Click);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.AutoSize = false;
            this.toolStripButtonStop.Enabled = false;
            this.toolStripButtonStop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonStop.Image")));
            this.toolStripButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonStop.Text = "Stop";
            this.toolStripButtonStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 64);
            // 
            // toolStripButtonCreateNewJob
            // 
            this.toolStripButtonCreateNewJob.AutoSize = false;
            this.toolStripButtonCreateNewJob.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateNewJob.Image")));
            this.toolStripButtonCreateNewJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCreateNewJob.Name = "toolStripButtonCreateNewJob";
            this.toolStripButtonCreateNewJob.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonCreateNewJob.Text = "New job";
            this.toolStripButtonCreateNewJob.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonCreateNewJob.ToolTipText = "Remve one source from list";
            this.toolStripButtonCreateNewJob.Click += new System.EventHandler(this.toolStripButtonNewJob_Click);
            // 
            // toolStripButtonRemve
            // 
            this.toolStripButtonRemve.AutoSize = false;
            this.toolStripButtonRemve.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRemve.Image")));
            this.toolStripButtonRemve.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemve.Name = "toolStripButtonRemve";
            this.toolStripButtonRemve.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonRemve.Text = "Delete";
            this.toolStripButtonRemve.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRemve.ToolTipText = "Remve one source from list";
            this.toolStripButtonRemve.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 64);
            // 
            // toolStripButtonAddFile
            // 
            this.toolStripButtonAddFile.AutoSize = false;
            this.toolStripButtonAddFile.Font = new System.Drawing.Font("Tahoma", 7F);
            this.toolStripButtonAddFile.Image = global::SydeNo.Properties.Resources.File;
            this.toolStripButtonAddFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFile.Name = "toolStripButtonAddFile";
            this.toolStripButtonAddFile.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonAddFile.Text = "Add File(s)";
            this.toolStripButtonAddFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonAddFile.Click += new System.EventHandler(this.toolStripButtonAddFile_Click);
            // 
            // toolStripButtonAddFolder
            // 
            this.toolStripButtonAddFolder.AutoSize = false;
            this.toolStripButtonAddFolder.Font = new System.Drawing.Font("Tahoma", 7F);
            this.toolStripButtonAddFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddFolder.Image")));
            this.toolStripButtonAddFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFolder.Name = "toolStripButtonAddFolder";
            this.toolStripButtonAddFolder.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonAddFolder.Text = "Add Folder";
            this.toolStripButtonAddFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonAddFolder.Click += new System.EventHandler(this.toolStripButtonAddFolder_Click);
            // 
            // toolStripButtonAddOutlook
            // 
            this.toolStripButtonAddOutlook.AutoSize = false;
            this.toolStripButtonAddOutlook.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddOutlook.Image")));
            this.toolStripButtonAddOutlook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddOutlook.Name = "toolStripButtonAddOutlook";
            this.toolStripButtonAddOutlook.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonAddOutlook.Text = "Outlook";
            this.toolStripButtonAddOutlook.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonAddOutlook.Click += new System.EventHandler(this.toolStripButtonAddOutlook_Click);
            // 
            // toolStripButtonWindowsExplorer
            // 
            this.toolStripButtonWindowsExplorer.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonWindowsExplorer.AutoSize = false;
            this.toolStripButtonWindowsExplorer.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWindowsExplorer.Image")));
            this.toolStripButtonWindowsExplorer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWindowsExplorer.Name = "toolStripButtonWindowsExplorer";
            this.toolStripButtonWindowsExplorer.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonWindowsExplorer.Text = "Explorer";
            this.toolStripButtonWindowsExplorer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonWindowsExplorer.ToolTipText = "Windows Browser";
            this.toolStripButtonWindowsExplorer.Click += new System.EventHandler(this.toolStripButtonWindowsExplorer_Click);
            // 
            // toolStripButtonBrowser
            // 
            this.toolStripButtonBrowser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonBrowser.AutoSize = false;
            this.toolStripButtonBrowser.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBrowser.Image")));
            this.toolStripButtonBrowser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBrowser.Name = "toolStripButtonBrowser";
            this.toolStripButtonBrowser.Size = new System.Drawing.Size(64, 64);
            this.toolStripButtonBrowser.Text = "Browser";
            this.toolStripButtonBrowser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonBrowser.ToolTipText = "SydeNo Browser";
            this.toolStripButtonBrowser.Click += new System.EventHandler(this.toolStripButtonBrowser_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 64);
            // 
            // toolStripStatus
            // 
            this.toolStripStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonStatus,
            this.toolStripLabelProcessInformation});
            this.toolStripStatus.Location = new System.Drawing.Point(0, 545);
            this.toolStripStatus.Name = "toolStripStatus";
            this.toolStripStatus.Size = new System.Drawing.Size(941, 25);
            this.toolStripStatus.TabIndex = 22;
            this.toolStripStatus.Text = "toolStrip1";
            // 
            // toolStripButtonStatus
            // 
            this.toolStripButtonStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStatus.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonStatus.Image")));
            this.toolStripButtonStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStatus.Name = "toolStripButtonStatus";
            this.toolStripButtonStatus.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonStatus.Text = "toolStripButton1";
            this.toolStripButtonStatus.Visible = false;
            // 
            // toolStripLabelProcessInformation
            // 
            this.toolStripLabelProcessInformation.Name = "toolStripLabelProcessInformation";
            this.toolStripLabelProcessInformation.Size = new System.Drawing.Size(19, 22);
            this.toolStripLabelProcessInformation.Text = "---";
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            // 
            // dataGridViewSource
            // 
            this.dataGridViewSource.AllowDrop = true;
            this.dataGridViewSource.AllowUserToAddRows = false;
            this.dataGridViewSource.AllowUserToDeleteRows = false;
            this.dataGridViewSource.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridViewSource.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewSource.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewSource.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSource.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewSource.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSource.ContextMenuStrip = this.contextMenuStripGrid;
            this.dataGridViewSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSource.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewSource.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewSource.MultiSelect = false;
            this.dataGridViewSource.Name = "dataGridViewSource";
            this.dataGridViewSource.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSource.Size = new System.Drawing.Size(679, 457);
            this.dataGridViewSource.TabIndex = 23;
            this.toolTip.SetToolTip(this.dataGridViewSource, "Please drag and drop files or folders into this grid to process");
            this.dataGridViewSource.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewSource_CellValidating);
            this.dataGridViewSource.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSource_CellValueChanged);
            this.dataGridViewSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridViewSource_DragEnter);
            this.dataGridViewSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridViewSource_DragDrop);
            this.dataGridViewSource.DoubleClick += new System.EventHandler(this.dataGridViewSource_DoubleClick);
            // 
            // contextMenuStripGrid
            // 
            this.contextMenuStripGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolStripMenuItem1,
            this.stopToolStripMenuItem1,
            this.newJobToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.enableAJobToolStripMenuItem,
            this.removeToolStripMenuItem1,
            this.refreshToolStripMenuItem1,
            this.jobItemsToolStripMenuItem1,
            this.minimizeToolStripMenuItem,
            this.restoreWindowToolStripMenuItem,
            this.browserToolStripMenuItem});
            this.contextMenuStripGrid.Name = "contextMenuStripGrid";
            this.contextMenuStripGrid.Size = new System.Drawing.Size(166, 246);
            // 
            // runToolStripMenuItem1
            // 
            this.runToolStripMenuItem1.Name = "runToolStripMenuItem1";
            this.runToolStripMenuItem1.Size = new System.Drawing.Size(165, 22);
            this.runToolStripMenuItem1.Text = "Run";
            this.runToolStripMenuItem1.Click += new System.EventHandler(this.runToolStripMenuItem1_Click);
            // 
            // stopToolStripMenuItem1
            // 
            this.stopToolStripMenuItem1.Name = "stopToolStripMenuItem1";
            this.stopToolStripMenuItem1.Size = new System.Drawing.Size(165, 22);
            this.stopToolStripMenuItem1.Text = "Stop";
            this.stopToolStripMenuItem1.Click += new System.EventHandler(this.stopToolStripMenuItem1_Click);
            // 
            // newJobToolStripMenuItem
            // 
            this.newJobToolStripMenuItem.Name = "newJobToolStripMenuItem";
            this.newJobToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.newJobToolStripMenuItem.Text = "New job";
            this.newJobToolStripMenuItem.Click += new System.EventHandler(this.newJobToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.pasteToolStripMenuItem.Text = "Paste a job";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // enableAJobToolStripMenuItem
            // 
            this.enableAJobToolStripMenuItem.Name = "enableAJobToolStripMenuItem";
            this.enableAJobToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.enableAJobToolStripMenuItem.Text = "Enable a job";
            this.enableAJobToolStripMenuItem.Click += new System.EventHandler(this.enableAJobToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem1
            // 
            this.removeToolStripMenuItem1.Name = "removeToolStripMenuItem1";
            this.removeToolStripMenuItem1.Size = new System.Drawing.Size(165, 22);
            this.removeToolStripMenuItem1.Text = "Delete";
            this.removeToolStripMenuItem1.Click += new System.EventHandler(this.removeToolStripMenuItem1_Click);
            // 
            // refreshToolStripMenuItem1
            // 
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            this.refreshToolStripMenuItem1.Size = new System.Drawing.Size(165, 22);
            this.refreshToolStripMenuItem1.Text = "Refresh";
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.refreshToolStripMenuItem1_Click);
            // 
            // jobItemsToolStripMenuItem1
            // 
            this.jobItemsToolStripMenuItem1.Name = "jobItemsToolStripMenuItem1";
            this.jobItemsToolStripMenuItem1.Size = new System.Drawing.Size(165, 22);
            this.jobItemsToolStripMenuItem1.Text = "Show job items";
            this.jobItemsToolStripMenuItem1.Click += new System.EventHandler(this.jobItemsToolStripMenuItem1_Click);
            // 
            // minimizeToolStripMenuItem
            // 
            this.minimizeToolStripMenuItem.Name = "minimizeToolStripMenuItem";
            this.minimizeToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.minimizeToolStripMenuItem.Text = "Minimize Window";
            this.minimizeToolStripMenuItem.Click += new System.EventHandler(this.minimizeToolStripMenuItem_Click);
            // 
            // restoreWindowToolStripMenuItem
            // 
            this.restoreWindowToolStripMenuItem.Name = "restoreWindowToolStripMenuItem";
            this.restoreWindowToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.restoreWindowToolStripMenuItem.Text = "Restore Window";
            this.restoreWindowToolStripMenuItem.Click += new System.EventHandler(this.restoreWindowToolStripMenuItem_Click);
            // 
            // browserToolStripMenuItem
            // 
            this.browserToolStripMenuItem.Name = "browserToolStripMenuItem";
            this.browserToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.browserToolStripMenuItem.Text = "Browser";
            this.browserToolStripMenuItem.Click += new System.EventHandler(this.browseToolStripMenuItem_Click);
            // 
            // treeViewOutput
            // 
            this.treeViewOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewOutput.Location = new System.Drawing.Point(0, 0);
            this.treeViewOutput.Name = "treeViewOutput";
            this.treeViewOutput.Size = new System.Drawing.Size(258, 428);
            this.treeViewOutput.TabIndex = 0;
            this.toolTip.SetToolTip(this.treeViewOutput, "Please Double-Click to open it");
            this.treeViewOutput.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewOutput_NodeMouseDoubleClick);
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.BalloonTipText = "Right click";
            this.notifyIcon.BalloonTipTitle = "SydeNo";
            this.notifyIcon.ContextMenuStrip = this.contextMenuStripGrid;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "EmailSafe, Double click to show main process window";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // timerJob
            // 
            this.timerJob.Enabled = true;
            this.timerJob.Interval = 180000;
            this.timerJob.Tick += new System.EventHandler(this.timerJob_Tick);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 88);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.dataGridViewSource);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerOutput);
            this.splitContainerMain.Size = new System.Drawing.Size(941, 457);
            this.splitContainerMain.SplitterDistance = 679;
            this.splitContainerMain.TabIndex = 24;
            // 
            // splitContainerOutput
            // 
            this.splitContainerOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerOutput.Location = new System.Drawing.Point(0, 0);
            this.splitContainerOutput.Name = "splitContainerOutput";
            this.splitContainerOutput.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerOutput.Panel1
            // 
            this.splitContainerOutput.Panel1.Controls.Add(this.label2);
            // 
            // splitContainerOutput.Panel2
            // 
            this.splitContainerOutput.Panel2.Controls.Add(this.treeViewOutput);
            this.splitContainerOutput.Size = new System.Drawing.Size(258, 457);
            this.splitContainerOutput.SplitterDistance = 25;
            this.splitContainerOutput.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(258, 25);
            this.label2.TabIndex = 0;
            this.label2.Text = "Backup Result:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // qqqToolStripMenuItem
            // 
            this.qqqToolStripMenuItem.Name = "qqqToolStripMenuItem";
            this.qqqToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // ucOutputMessage
            // 
            this.ucOutputMessage.AutoScroll = true;
            this.ucOutputMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucOutputMessage.Location = new System.Drawing.Point(0, 570);
            this.ucOutputMessage.Name = "ucOutputMessage";
            this.ucOutputMessage.Size = new System.Drawing.Size(941, 63);
            this.ucOutputMessage.TabIndex = 10;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(941, 633);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.toolStripStatus);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.ucOutputMessage);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SydeNo";
            this.SizeChanged += new System.EventHandler(this.Main_SizeChanged);
            this.Activated += new System.EventHandler(this.Main_Activated);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Main_KeyPress);
            this.Load += new System.EventHandler(this.Main_Load);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.toolStripStatus.ResumeLayout(false);
            this.toolStripStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSource)).EndInit();
            this.contextMenuStripGrid.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerOutput.Panel1.ResumeLayout(false);
            this.splitContainerOutput.Panel2.ResumeLayout(false);
            this.splitContainerOutput.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem licenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private UCOutputMessage ucOutputMessage;
        private System.Windows.Forms.ToolStripMenuItem webSiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadLicenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getComputerUniqueIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem freeLicenseToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemve;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFile;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonRun;
        private System.Windows.Forms.ToolStripButton toolStripButtonStop;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripStatus;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem systemCheckingToolStripMenuItem;
        private System.Windows.Forms.DataGridView dataGridViewSource;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGrid;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minimizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dEMOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshMainWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectedRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonCreateNewJob;
        private System.Windows.Forms.ToolStripMenuItem addOutlookProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddOutlook;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem runToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem newJobToolStripMenuItem;
        private System.Windows.Forms.Timer timerJob;
        private System.Windows.Forms.ToolStripMenuItem enableAJobToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem enableAJobToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commentForFreeLicenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jobItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jobItemsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem browserToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrowser;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerOutput;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TreeView treeViewOutput;
        private System.Windows.Forms.ToolStripMenuItem qqqToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabelProcessInformation;
        private System.Windows.Forms.ToolStripButton toolStripButtonWindowsExplorer;
        private System.Windows.Forms.ToolStripButton toolStripButtonClickOnce;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonStatus;
        public System.Windows.Forms.NotifyIcon notifyIcon;
    }
}
