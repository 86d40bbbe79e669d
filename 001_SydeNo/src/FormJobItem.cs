using System;
using System.Windows.Forms;

namespace SydeNo
{
    public partial class FormJobItem : Form
    {
        /// <summary>
        /// Static so the caller sets the job before the form is made; Load lists its items.
        /// </summary>
        public static long JobID = 0;

        public FormJobItem()
        {
            InitializeComponent();
        }

        private void FormJobItem_Load(object sender, EventArgs e)
        {
            this.Text = "Job items of job " + JobID.ToString();
            dataGridViewJobItem.DataSource = SydeNo.Database.Job.JobItemList(JobID);
        }
    }
}
