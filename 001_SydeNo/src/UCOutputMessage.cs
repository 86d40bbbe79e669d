using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeNo
{
    /// <summary>
    /// The message strip at the bottom of the main window: newest message on top, green when good
    /// and red when bad.
    /// </summary>
    public partial class UCOutputMessage : UserControl
    {
        public delegate void DisplayHandler(string theMessage, bool IsGood);

        public UCOutputMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Workers call this too; their calls are queued to the thread that owns the control.
        /// </summary>
        public void Display(string theMessage, bool IsGood)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DisplayHandler(Display), new object[] { theMessage, IsGood });
                return;
            }
            textMessages.Select(0, 0);
            textMessages.SelectionColor = IsGood ? Color.DarkGreen : Color.Red;
            textMessages.SelectedText = DateTime.Now.ToString("T") + "  " + theMessage + "\n";
        }
    }
}
