using System;
using System.Windows.Forms;
using SydeNo.Outlook;


namespace SydeNo
{
    public partial class FormOutlookProfile : Form
    {
        /// <summary>
        /// Static so the caller can read the choice after the dialog closes. Each opening sets it
        /// to empty, and only OK copies the selected path.
        /// </summary>
        public static string SelectedProfile = "";

        public FormOutlookProfile()
        {
            InitializeComponent();
        }

        private void FormOutlookProfile_Load(object sender, EventArgs e)
        {
            FormOutlookProfile.SelectedProfile = "";
            listBoxProfile.DataSource = Profile.ProfileList();
            // With no profiles, OK stays disabled, which also keeps a double-click on the list
            // from accepting; otherwise the click handler runs once so the tree and path match the
            // current selection.
            if (listBoxProfile.Items.Count == 0)
            {
                buttonOK.Enabled = false;
            }
            else
                listBoxProfile_Click(sender, e);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                FormOutlookProfile.SelectedProfile = textBoxSelectedPath.Text;
                this.Close();
            }
            catch (Exception except)
            {
                Log.Add(except);
            }
        }

        private void listBoxProfile_DoubleClick(object sender, EventArgs e)
        {
            if (buttonOK.Enabled) buttonOK_Click(sender, e);
        }

        private void listBoxProfile_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                treeViewFolder.Nodes.Clear();
                string strProfileName = listBoxProfile.SelectedValue.ToString();
                textBoxSelectedPath.Text = "OutlookProfile://" + strProfileName;

                Outlook.TreeView.DisplayFolder(ref treeViewFolder, strProfileName);
                treeViewFolder.ExpandAll();
            }
            catch (Exception except)
            {
                Log.Add(except);
            }
            // Reset outside the try, so a failed folder lookup does not leave the wait cursor
            // showing.
            Cursor = Cursors.Default;
        }

        private void treeViewFolder_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The shown path is the node's Tag, so a Tag of any type other than string makes this
            // cast throw.
            textBoxSelectedPath.Text = (string)e.Node.Tag;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                FormOutlookProfile.SelectedProfile = "";
                this.Close();
            }
            catch (Exception except)
            {
                Log.Add(except);
            }
        }

        private void treeViewFolder_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            textBoxSelectedPath.Text = (string)e.Node.Tag;
            // Passes null event arguments, which buttonOK_Click never reads; unlike the list
            // double-click, this does not check buttonOK.Enabled.
            buttonOK_Click(sender, null);
        }


    }
}
