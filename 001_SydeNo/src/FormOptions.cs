using System;
using System.Windows.Forms;

namespace SydeNo
{
    /// <summary>
    /// The settings with no screen of their own. OK saves them; the next start uses them.
    /// </summary>
    public partial class FormOptions : Form
    {
        public FormOptions()
        {
            InitializeComponent();
        }

        private void FormOptions_Load(object sender, EventArgs e)
        {
            textBoxOutput.Text = Setting.PathOutput;
            checkBoxUniqueOnly.Checked = Setting.UniqueOnly;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = textBoxOutput.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                textBoxOutput.Text = folderBrowserDialog.SelectedPath;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An empty output folder keeps the one set before: the next start creates it.
            if (textBoxOutput.Text.Trim() != "") Setting.PathOutput = textBoxOutput.Text;
            Setting.UniqueOnly = checkBoxUniqueOnly.Checked;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
