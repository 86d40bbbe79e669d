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
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Location = new System.Drawing.Point(0, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new System.Windows.Forms.Padding(6);
            this.labelMessage.Size = new System.Drawing.Size(941, 63);
            this.labelMessage.TabIndex = 0;
            // 
            // UCOutputMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelMessage);
            this.Name = "UCOutputMessage";
            this.Size = new System.Drawing.Size(941, 63);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelMessage;
    }
}
