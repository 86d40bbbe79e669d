namespace SydeNo
{
    partial class UCOutputMessage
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
            this.textMessages = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // textMessages
            // 
            this.textMessages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textMessages.Location = new System.Drawing.Point(0, 0);
            this.textMessages.Name = "textMessages";
            this.textMessages.ReadOnly = true;
            this.textMessages.Size = new System.Drawing.Size(941, 63);
            this.textMessages.TabIndex = 0;
            this.textMessages.Text = "";
            // 
            // UCOutputMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textMessages);
            this.Name = "UCOutputMessage";
            this.Size = new System.Drawing.Size(941, 63);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RichTextBox textMessages;
    }
}
