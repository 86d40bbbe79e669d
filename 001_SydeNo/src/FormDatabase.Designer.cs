namespace SydeNo
{
    partial class FormDatabase
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.radioButtonAccess = new System.Windows.Forms.RadioButton();
            this.radioButtonSQLServer = new System.Windows.Forms.RadioButton();
            this.groupBoxAccess = new System.Windows.Forms.GroupBox();
            this.textBoxAccessFile = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.groupBoxSQLServer = new System.Windows.Forms.GroupBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.textBoxServer = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.textBoxDatabase = new System.Windows.Forms.TextBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonTest = new System.Windows.Forms.Button();
            this.labelResult = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxAccess.SuspendLayout();
            this.groupBoxSQLServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonAccess
            // 
            this.radioButtonAccess.AutoSize = true;
            this.radioButtonAccess.Location = new System.Drawing.Point(12, 12);
            this.radioButtonAccess.Name = "radioButtonAccess";
            this.radioButtonAccess.Text = "Access file";
            this.radioButtonAccess.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioButtonAccess.TabIndex = 0;
            // 
            // radioButtonSQLServer
            // 
            this.radioButtonSQLServer.AutoSize = true;
            this.radioButtonSQLServer.Location = new System.Drawing.Point(140, 12);
            this.radioButtonSQLServer.Name = "radioButtonSQLServer";
            this.radioButtonSQLServer.Text = "SQL Server";
            this.radioButtonSQLServer.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioButtonSQLServer.TabIndex = 1;
            // 
            // groupBoxAccess
            // 
            this.groupBoxAccess.Controls.Add(this.textBoxAccessFile);
            this.groupBoxAccess.Controls.Add(this.buttonBrowse);
            this.groupBoxAccess.Location = new System.Drawing.Point(12, 40);
            this.groupBoxAccess.Name = "groupBoxAccess";
            this.groupBoxAccess.Size = new System.Drawing.Size(440, 55);
            this.groupBoxAccess.Text = "Access";
            this.groupBoxAccess.TabIndex = 2;
            // 
            // textBoxAccessFile
            // 
            this.textBoxAccessFile.Location = new System.Drawing.Point(10, 22);
            this.textBoxAccessFile.Name = "textBoxAccessFile";
            this.textBoxAccessFile.Size = new System.Drawing.Size(330, 20);
            this.textBoxAccessFile.TabIndex = 3;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(350, 20);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.buttonBrowse.TabIndex = 4;
            // 
            // groupBoxSQLServer
            // 
            this.groupBoxSQLServer.Controls.Add(this.labelServer);
            this.groupBoxSQLServer.Controls.Add(this.textBoxServer);
            this.groupBoxSQLServer.Controls.Add(this.labelDatabase);
            this.groupBoxSQLServer.Controls.Add(this.textBoxDatabase);
            this.groupBoxSQLServer.Controls.Add(this.labelUser);
            this.groupBoxSQLServer.Controls.Add(this.textBoxUser);
            this.groupBoxSQLServer.Controls.Add(this.labelPassword);
            this.groupBoxSQLServer.Controls.Add(this.textBoxPassword);
            this.groupBoxSQLServer.Location = new System.Drawing.Point(12, 105);
            this.groupBoxSQLServer.Name = "groupBoxSQLServer";
            this.groupBoxSQLServer.Size = new System.Drawing.Size(440, 130);
            this.groupBoxSQLServer.Text = "SQL Server";
            this.groupBoxSQLServer.TabIndex = 5;
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new System.Drawing.Point(10, 25);
            this.labelServer.Name = "labelServer";
            this.labelServer.Text = "Server";
            this.labelServer.TabIndex = 6;
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new System.Drawing.Point(90, 22);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new System.Drawing.Size(335, 20);
            this.textBoxServer.TabIndex = 7;
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new System.Drawing.Point(10, 51);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Text = "Database";
            this.labelDatabase.TabIndex = 8;
            // 
            // textBoxDatabase
            // 
            this.textBoxDatabase.Location = new System.Drawing.Point(90, 48);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new System.Drawing.Size(335, 20);
            this.textBoxDatabase.TabIndex = 9;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(10, 77);
            this.labelUser.Name = "labelUser";
            this.labelUser.Text = "User";
            this.labelUser.TabIndex = 10;
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(90, 74);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(335, 20);
            this.textBoxUser.TabIndex = 11;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(10, 103);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "Password";
            this.labelPassword.TabIndex = 12;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(90, 100);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(335, 20);
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TabIndex = 13;
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(12, 245);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(75, 23);
            this.buttonTest.Text = "Test";
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            this.buttonTest.TabIndex = 14;
            // 
            // labelResult
            // 
            this.labelResult.Location = new System.Drawing.Point(100, 245);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(352, 40);
            this.labelResult.TabIndex = 15;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(296, 295);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.TabIndex = 16;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(377, 295);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.TabIndex = 17;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Access project (*.prj;*.mdb)|*.prj;*.mdb|All files (*.*)|*.*";
            this.saveFileDialog.OverwritePrompt = false;
            // 
            // FormDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(466, 330);
            this.Controls.Add(this.radioButtonAccess);
            this.Controls.Add(this.radioButtonSQLServer);
            this.Controls.Add(this.groupBoxAccess);
            this.Controls.Add(this.groupBoxSQLServer);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.labelResult);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDatabase";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Database";
            this.Load += new System.EventHandler(this.FormDatabase_Load);
            this.groupBoxAccess.ResumeLayout(false);
            this.groupBoxAccess.PerformLayout();
            this.groupBoxSQLServer.ResumeLayout(false);
            this.groupBoxSQLServer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioButtonAccess;
        private System.Windows.Forms.RadioButton radioButtonSQLServer;
        private System.Windows.Forms.GroupBox groupBoxAccess;
        private System.Windows.Forms.TextBox textBoxAccessFile;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.GroupBox groupBoxSQLServer;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.TextBox textBoxServer;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.TextBox textBoxDatabase;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.Label labelResult;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
