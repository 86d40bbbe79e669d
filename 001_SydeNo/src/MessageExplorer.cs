using System;
using System.Windows.Forms;
using SydeNo.Messages;

namespace SydeNo
{
    /// <summary>
    /// Browses the messages under a path (folder, file, PST, NSF) as a tree and shows the
    /// selected message's text.
    /// </summary>
    public partial class MessageExplorer : Form
    {
        /// <summary>
        /// Static so the caller sets it before Show; Load shows it, or the output folder when
        /// it is empty.
        /// </summary>
        public static string DefaultFolder = "";

        public MessageExplorer()
        {
            InitializeComponent();
        }

        private void MessageExplorer_Load(object sender, EventArgs e)
        {
            // A caller that already called Display is not walked a second time.
            if (treeViewMessage.Nodes.Count > 0) return;
            Display(DefaultFolder == "" ? Setting.PathOutput : DefaultFolder);
        }

        public void Display(string thePath)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                this.Text = "Message Explorer - " + thePath;
                treeViewMessage.Nodes.Clear();
                textBoxMessage.Text = "";
                MessageBase rootMessage = MessageBase.Create(thePath);
                TreeNode rootNode = new TreeNode(thePath);

                Outlook.TreeView.Reset();
                Outlook.TreeView.Iterating(rootMessage, rootNode);

                treeViewMessage.ImageList = Outlook.TreeIcons.Icons;
                treeViewMessage.Nodes.Add(rootNode);
                rootNode.Expand();
            }
            catch (Exception except)
            {
                Log.Add(except);
            }
            Cursor = Cursors.Default;
        }

        private void treeViewMessage_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Tag == null) return;
                MessageBase message = (MessageBase)e.Node.Tag;
                // Mails give their headers and body; other messages their full text.
                string text = message.ToString();
                if (text == "") text = message.FulltextString;
                textBoxMessage.Text = text;
            }
            catch (Exception except)
            {
                Log.Add(except);
            }
        }
    }
}
