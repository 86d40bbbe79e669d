using System;
using System.Net.Mail;

namespace SydeNo.Mailing
{
    public class SMTPServer : ConnectionBase
    {
        public string Protocol = "SMTP://";
        public string ServerName = "";
        public string UserName ;
        public string Password; 
        public int Port = 587;
        public bool RequireSSL = false;

        public SMTPServer()
        { }

        public SMTPServer(string theConnectionString)
        {
            if (theConnectionString == "") return;
            try
            {
                this.ServerName = GetSectionValue("ServerName", theConnectionString);
                this.UserName = GetSectionValue("UserName", theConnectionString);
                this.Password = GetSectionValue("Password", theConnectionString);
                this.Port = int.Parse(GetSectionValue("Port", theConnectionString));
                this.RequireSSL = bool.Parse(GetSectionValue("RequireSSL", theConnectionString));
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }

        }

        SmtpClient Connection = null;

        public void Send(MailMessage one)
        {
            if (Connection == null)
                Connect();

            Connection.Send(one);

        }

        public void Connect()
        {
            try
            {

                this.Connection = new SmtpClient(this.ServerName, this.Port);
                string username = this.UserName;
                if (this.UserName.EndsWith("mailhost.example"))
                    username = this.UserName.Replace("@", "+");
                this.Connection.Credentials = new System.Net.NetworkCredential(username, this.Password);
                this.Connection.EnableSsl = this.RequireSSL;

                if (UserName.EndsWith("@gmail.com"))
                    Connection.EnableSsl = true;
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
         }

    }
}
