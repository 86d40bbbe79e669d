namespace SydeNo
{
    partial class FormJobItem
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
            this.dataGridViewJobItem = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJobItem)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewJobItem
            // 
            this.dataGridViewJobItem.AllowUserToAddRows = false;
            this.dataGridViewJobItem.AllowUserToDeleteRows = false;
            this.dataGridViewJobItem.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewJobItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewJobItem.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewJobItem.Name = "dataGridViewJobItem";
            this.dataGridViewJobItem.ReadOnly = true;
            this.dataGridViewJobItem.Size = new System.Drawing.Size(640, 400);
            this.dataGridViewJobItem.TabIndex = 0;
            // 
            // FormJobItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.dataGridViewJobItem);
            this.Name = "FormJobItem";
            this.ShowIcon = false;
            this.Text = "Job items";
            this.Load += new System.EventHandler(this.FormJobItem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJobItem)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridViewJobItem;
    }
}
