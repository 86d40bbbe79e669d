namespace SydeNo
{
    partial class MessageExplorer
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
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeViewMessage = new System.Windows.Forms.TreeView();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.treeViewMessage);
            this.splitContainer.Panel2.Controls.Add(this.textBoxMessage);
            this.splitContainer.Size = new System.Drawing.Size(800, 560);
            this.splitContainer.SplitterDistance = 300;
            this.splitContainer.TabIndex = 0;
            // 
            // treeViewMessage
            // 
            this.treeViewMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMessage.HideSelection = false;
            this.treeViewMessage.Location = new System.Drawing.Point(0, 0);
            this.treeViewMessage.Name = "treeViewMessage";
            this.treeViewMessage.Size = new System.Drawing.Size(300, 560);
            this.treeViewMessage.TabIndex = 0;
            this.treeViewMessage.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMessage_AfterSelect);
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMessage.Location = new System.Drawing.Point(0, 0);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxMessage.Size = new System.Drawing.Size(496, 560);
            this.textBoxMessage.TabIndex = 1;
            this.textBoxMessage.WordWrap = false;
            // 
            // MessageExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.splitContainer);
            this.Name = "MessageExplorer";
            this.ShowIcon = false;
            this.Text = "Message Explorer";
            this.Load += new System.EventHandler(this.MessageExplorer_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TreeView treeViewMessage;
        private System.Windows.Forms.TextBox textBoxMessage;
    }
}
