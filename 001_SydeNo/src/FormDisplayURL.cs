/*
 * Shows a web page in a modal, maximized window: Display stores the address in the static URL
 * before ShowDialog, and the Load handler navigates the browser to it.
 */
using System;
using System.Windows.Forms;

namespace SydeNo {
    public partial class FormDisplayURL : Form {
        public static string URL = "";
        public FormDisplayURL() {
            this.InitializeComponent();
        }
        public static void Display(string theAddress) {
            var myForm = new FormDisplayURL();
            URL = theAddress;
            myForm.ShowDialog();
        }

        private void FormDisplayURL_Load(object sender, EventArgs e) {
            this.webBrowserBuyIt.Navigate(URL);
        }
    }
}
