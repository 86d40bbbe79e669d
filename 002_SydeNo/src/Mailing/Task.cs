using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace SydeNo.Mailing
{
    public class Task
    {

        public int ID;
        public string Name;
     
        public string  EmailAddressTo = "";
        
        public SydeNo.Messages.Standard Message = new Messages.Standard();
        public SMTPServer EmailServer = new SMTPServer();
      
        public string BccGroupName;
    
        public bool SendByBcc = true;

        List<MailMessage>   TransferIntoBcc()
        {
            List<MailMessage> emails = new List<MailMessage>();

            MailMessage newmail = new MailMessage();
            newmail.ReplyTo = new MailAddress(this.EmailAddressTo);
            newmail.From = new MailAddress(this.EmailServer.UserName);
            newmail.Subject = this.Message.Subject;
            newmail.Body = this.Message.Body;

            newmail.To.Add(EmailAddressTo);
            
            List<string> allrecipients = Group.ExportToList(BccGroupName);
            foreach (string one in allrecipients)
            {
                try
                {
                    newmail.Bcc.Add(one);
                }
                catch (Exception ex)
                { Log.Add(ex,one); 
                }
            }
            emails.Add(newmail);
            return emails;
        }

        List<MailMessage> TransferIntoOneByOne()
        {
            List<MailMessage> emails = new List<MailMessage>();

            List<string> allrecipients = Group.ExportToList(BccGroupName);
            foreach (string one in allrecipients)
            {
                try
                {
                    MailMessage newmail = new MailMessage();
                    newmail.ReplyTo = new MailAddress(this.EmailAddressTo);
                    newmail.From = new MailAddress(this.EmailServer.UserName);
                    newmail.Subject = this.Message.Subject;
                    newmail.Body = this.Message.Body;

                    newmail.To.Add(one);

                    emails.Add(newmail);
                }
                catch (Exception ex)
                {
                    Log.Add(ex, one);
                }
            }
            return emails;
        }
      

        public void Run()
        {


            List<MailMessage> emails = new List<MailMessage>();

            if (SendByBcc)
                emails = TransferIntoBcc();
            else
                emails = TransferIntoOneByOne();

            foreach (MailMessage one in emails)
            {
                try
                {
                    this.EmailServer.Send(one);
                }
                catch (Exception ex)
                {
                    Log.Add(ex);
                }
            }
        }
    }
    
}
