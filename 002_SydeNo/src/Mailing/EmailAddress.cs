using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace SydeNo.Mailing
{
    public class EmailAddress
    {
        public static char[] EmailDelimitors = { ' ', ',', ':', '<', '>', '\r', '\n', '\"', '\'', '(', ')','[',']','?', '/', ';', '&','=','*','%' };
        public long ID;
        public Group CurrentGroup;
        public string Address;
        public DateTime TimeFound;

        public  void Save()
        {
            long emailiid = Database.EMailGroup.GetEmailAddressIDBy(this.CurrentGroup.ID, Address);
            if (emailiid != 0)
                return;
            else
                Database.EmailAddress.Instance.Save(this);            
        }

        public void SaveDirect()
        {
            SydeNo.Database.EmailAddress.Instance.Save(this);
        }

        public void  Save (string theGroup)
        {
            if (!IsValid(Address)) 
                return ;
            Group group = new Group();
            group.Name = theGroup ;
            group.ID = SydeNo.Database.EMailGroup.GetIDBy(group.Name);
            this.CurrentGroup = group;
            this.Save();
        }

        public static System.Data.DataTable  GetReferBy(string emailaddress)
        {
            return Database.EmailAddress.GetRerefrenceBy(emailaddress);
        }
       
        public static string Decoded (string oneline)
        {
           if(oneline.IndexOf("&#64;" )<0) return oneline;
            return   System.Web.HttpUtility.HtmlDecode(oneline);
        }

        public static List<string> Extract (string text)
        {
            List<string> result = new List<string>();

            if (text == null)
                return result;
            try
            {
                text = Decoded(text);

                text = SpamSpan(text);
                if (text.IndexOf("@") < 0) return result;

                string[] tokens = SplitByEmailDellimitor(text);

                foreach (string one in tokens)
                {
                    string aOne = one.Trim();

                    aOne = DeletePeriodIntheEnd(aOne);
                    if (!IsValid(aOne)) continue;
                    aOne = CorrectSpellAppendedChars(aOne);
                    aOne = CorrectSpellDotCo(aOne);

                    if (result.Contains(aOne)) continue;

                    result.Add(aOne);
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex, "Error for extracting email address");
            }

         return result ;
        }

        public static string SpamSpan(string text)
        {
            string temptext = text.ToLower();
            if (temptext.IndexOf("<span class=\"spamspan\">") < 0) return text;

            temptext = temptext.Replace("\n", "");
            temptext = temptext.Replace("\r", "");
            temptext = temptext.Replace("<span class=\"spamspan\">", ";");
            temptext = temptext.Replace("<span class=\"u\">", "");
            temptext = temptext.Replace("<span class=\"d\">", "");
            temptext = temptext.Replace("</span>", "");
            temptext = temptext.Replace(" [at] ", "@");
            temptext = temptext.Replace(" [dot] ", ".");

            return temptext; 
        }

        private static string CorrectSpellAppendedChars(string theEmailAddress)
        {
            theEmailAddress = theEmailAddress.ToLower();
            string[] popular = { "@aim.com", "@gmail.com", "@yahoo.com", "@hotmail.com", "@live.com", "@msn.com" };
            foreach (string one in popular)
            {
                if (theEmailAddress.IndexOf(one) < 0)
                {
                    continue;
                }
                if (theEmailAddress.EndsWith(one))
                    continue;


                return theEmailAddress.Substring(0, one.Length + theEmailAddress.IndexOf(one));
            }
            return theEmailAddress;
        }
        
        private static string CorrectSpellDotCo(string theEmailAddress)
        {
            theEmailAddress = theEmailAddress.ToLower();
            if (!theEmailAddress.EndsWith(".co"))
               return theEmailAddress;

            string[] popular = { "@aim.co", "@gmail.co", "@yahoo.co", "@hotmail.co", "@live.co", "@msn.co" };
            foreach (string one in popular)
            {
              
                if (theEmailAddress.EndsWith(one))
                    return theEmailAddress+"m";
            }
            return theEmailAddress;
        }

        private static string DeletePeriodIntheEnd(string oneAddress)
        {
            if (!oneAddress.EndsWith("."))
                return oneAddress;

            oneAddress = oneAddress.Substring(0, oneAddress.Length - 1);
            oneAddress = DeletePeriodIntheEnd(oneAddress);

            return oneAddress;
        }


        public static bool IsValid(string theEmailAddress)
        {
            if (theEmailAddress.IndexOf(".") < 0)
                return false;

            string emailRegx = @"\b[a-zA-Z0-9._%-]+@[0-9a-zA-Z.-]+\.[a-z]{2,4}\b";

            Regex reg = new Regex(emailRegx);

            Match possible = reg.Match(theEmailAddress);
            if (!possible.Success) return false;

            System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();

            try
            {
                mail.Bcc.Add(theEmailAddress);
            }
            catch
            {
                return false;
            }
            return true;

        }

        public static string[] SplitByEmailDellimitor(string theString)
        {
            return theString.Split(  EmailDelimitors);
        }

       
    }
}
