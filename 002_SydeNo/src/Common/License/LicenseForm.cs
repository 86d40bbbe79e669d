/*
 * License > Install: the licence text is pasted in and, when its key matches, saved beside the
 * current licence and made the current licence; otherwise it is refused.
 */
using System;
using System.Windows.Forms;

namespace Common.License
{
    public class LicenseForm : Form
    {
        private TextBox textLicense = new TextBox();
        private Button buttonInstall = new Button();

        public LicenseForm()
        {
            Text = "Install License";
            StartPosition = FormStartPosition.CenterParent;
            textLicense.Multiline = true;
            textLicense.Dock = DockStyle.Fill;
            buttonInstall.Text = "Install";
            buttonInstall.Dock = DockStyle.Bottom;
            buttonInstall.Click += new EventHandler(buttonInstall_Click);
            Controls.Add(textLicense);
            Controls.Add(buttonInstall);
        }

        /// <summary>
        /// Loads the pasted text into a new Version44 that uses the current licence's folder, so
        /// Save writes License.txt where Program loads it from. Only the key is compared here;
        /// expiry is left to IsExpired.
        /// </summary>
        private void buttonInstall_Click(object sender, EventArgs e)
        {
            Base license = new Version44();
            license.Path = Base.CurrentLicense.Path;
            license.Load(textLicense.Text);
            // Generate is keyed with this computer's ID, so a licence made for another computer is
            // refused here.
            if (license.Generate(license.LicenseString) != license.Key)
            {
                MessageBox.Show("License refused", "SydeNo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Save runs before the swap, so if it throws, CurrentLicense stays the old licence and
            // the form stays open.
            license.Save();
            Base.CurrentLicense = license;
            MessageBox.Show("License installed", "SydeNo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }
    }
}

