/*
 * Lets the user choose where the project's data lives and writes that choice to Setting. On load,
 * the saved connection string is parsed into whichever connection string object matches the saved
 * database type, and the fields are filled from both objects. Test and OK first copy the fields
 * back through ReadFields. The radio buttons decide which group box can be edited and which object
 * Test and OK use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SydeNo.Database;

namespace SydeNo
{
    /// <summary>
    /// Chooses the project's database: an Access file or a SQL Server database. Test opens it,
    /// OK saves it, encrypted, to Setting.
    /// </summary>
    public partial class FormDatabase : Form
    {
        /// <summary>
        /// Both objects live for the whole dialog, so switching the radio button back and forth
        /// keeps what was typed for the other kind of database.
        /// </summary>
        private SydeNo.Database.ConnectionString.Access access = new SydeNo.Database.ConnectionString.Access();
        private SydeNo.Database.ConnectionString.SQLAuthentication sql = new SydeNo.Database.ConnectionString.SQLAuthentication();

        public FormDatabase()
        {
            InitializeComponent();
        }

        private void FormDatabase_Load(object sender, EventArgs e)
        {
            string conn = Setting.DatabaseConnectionString;
            if (Setting.CurrentDatabaseType == DatabaseType.SQLServer)
            {
                // Only the object for the saved type is parsed; the other keeps its defaults.
                sql = new SydeNo.Database.ConnectionString.SQLAuthentication(conn);
                radioButtonSQLServer.Checked = true;
            }
            else
            {
                access = new SydeNo.Database.ConnectionString.Access(conn);
                radioButtonAccess.Checked = true;
            }
            textBoxAccessFile.Text = access.DatabaseName;
            textBoxServer.Text = sql.ServerName;
            textBoxDatabase.Text = sql.DatabaseName;
            textBoxUser.Text = sql.UserId;
            textBoxPassword.Text = sql.Password;
            // Called directly so the group boxes match the choice even if setting Checked raised
            // no CheckedChanged event.
            radioButton_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Both radio buttons share this handler, so it sets both group boxes from the current
        /// state.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxAccess.Enabled = radioButtonAccess.Checked;
            groupBoxSQLServer.Enabled = radioButtonSQLServer.Checked;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The dialog does not ask about overwriting, so an existing file can be picked without
            // a warning.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                textBoxAccessFile.Text = saveFileDialog.FileName;
        }

        /// <summary>
        /// Copies the fields into the connection string objects, keeping what the screen does
        /// not show (an Access file's user and password).
        /// </summary>
        private void ReadFields()
        {
            access.DatabaseName = textBoxAccessFile.Text;
            sql.ServerName = textBoxServer.Text;
            sql.DatabaseName = textBoxDatabase.Text;
            sql.UserId = textBoxUser.Text;
            sql.Password = textBoxPassword.Text;
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            ReadFields();
            string result = radioButtonAccess.Checked ? access.Test() : sql.Test();
            // An empty result counts as success; any other text is shown in red as the error.
            labelResult.ForeColor = result == "" ? Color.DarkGreen : Color.Red;
            labelResult.Text = result == "" ? "Connection succeeded." : result;
            Cursor = Cursors.Default;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ReadFields();
            // The open Access connection would keep serving the old file.
            if (ConnectionBase.SettingCurrentDatabaseType == DatabaseType.Access)
                ConnectionBase.Instance.Close();

            // Only the selected object is saved.
            string conn = radioButtonAccess.Checked ? access.ToString() : sql.ToString();
            Setting.CurrentDatabaseType = radioButtonAccess.Checked ? DatabaseType.Access : DatabaseType.SQLServer;
            Setting.DatabaseConnectionString = Common.Security.StringProtector.Encrypt(conn, Setting.Token);
            // The flag is set together with the encrypted string.
            Setting.DatabaseConnectionStringIsEncrypted = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
