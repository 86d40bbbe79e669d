/*
 * Holds one found address with its message ID, location and type, and pulls such addresses out of
 * scanned items. GetBy(MessageBase) picks an overload by runtime type. Each overload gathers the
 * item's text and passes it through GetBy(string, location), which calls
 * Mailing.EmailAddress.Extract and tags every hit with where it was found. Failures are logged and
 * yield whatever was collected so far. A separate test guesses whether a mail item is a bounce.
 */
using System;
using System.Collections.Generic;
using SydeNo.Mailing;
using System.IO;
using System.Windows.Forms;
using SydeNo.Messages.Web;
using Common.Fulltext.IFilter;

namespace SydeNo.Messages
{
    public class EmailAddress
    {
        public long MessageID;
        public string Name;
        public string Address;
        public string Location;
        public string Type;

        public static List<EmailAddress> GetBy(MessageBase oneMessage)
        {
            // The checks run in this order and the first match wins; any other type gives an empty
            // list.
            if (oneMessage is EMAIL)
                return EmailAddress.GetBy((EMAIL)oneMessage);

            if (oneMessage is TextFile)
                return EmailAddress.GetBy((TextFile)oneMessage);

            if (oneMessage is WebPage)
                return EmailAddress.GetBy((WebPage)oneMessage);
            if (oneMessage is FileBase)
                return EmailAddress.GetBy((FileBase)oneMessage);

            return new List<EmailAddress>();
        }

        public static List<EmailAddress> GetBy(string textWithEmailAddress, string theLocation)
        {
            List<EmailAddress> addressList = new List<EmailAddress>();
            // Only Address and Location are filled; MessageID, Name and Type keep their defaults,
            // and repeated addresses are kept as Extract returns them.
            List<string> addressStringList = Mailing.EmailAddress.Extract(textWithEmailAddress);
            foreach (string eachEmailAddress in addressStringList)
            {
                EmailAddress ea = new EmailAddress();
                ea.Address = eachEmailAddress;
                ea.Location = theLocation;

                addressList.Add(ea);
            }

            return addressList;
        }

        public static List<EmailAddress> GetBy(EMAIL oneEmail)
        {

            List<EmailAddress> fullList = new List<EmailAddress>();

            // Contacts are read as Redemption contact items; a failed cast is logged and the list
            // comes back empty.
            if (oneEmail.MessageClass == "IPM.Contact")
            {
                try
                {
                    Redemption.RDOContactItem rdoContact = (Redemption.RDOContactItem)oneEmail.OriginalObject;
                    fullList.AddRange(GetBy(rdoContact.Email1Address, "IPMContact"));
                    fullList.AddRange(GetBy(rdoContact.Email2Address, "IPMContact"));
                }
                catch (Exception ex)
                {
                    Log.Add(ex);
                }
            }
            else
            {
                // Each field is tagged with its own name, so one address found in both FROM and
                // BODY yields two entries.
                fullList.AddRange(GetBy(oneEmail.FROM, "FROM"));
                fullList.AddRange(GetBy(oneEmail.TO, "TO"));
                fullList.AddRange(GetBy(oneEmail.CC, "CC"));
                fullList.AddRange(GetBy(oneEmail.BCC, "BCC"));
                fullList.AddRange(GetBy(oneEmail.Subject, "SUBJECT"));
                fullList.AddRange(GetBy(oneEmail.Body, "BODY"));
            }

            return fullList;
        }

        public static List<EmailAddress> GetBy(WebPage onePage)
        {
            List<EmailAddress> addressList = new List<EmailAddress>();
            // Reads the page's cached copy, not the network, and returns an empty list when there
            // is no cached file.
            if (!File.Exists(onePage.CachedFileName))
                return addressList;

            StreamReader sr = null;
            try
            {

                sr = new StreamReader(onePage.CachedFileName);
                while (!sr.EndOfStream)
                {
                    string oneLine = sr.ReadLine();
                    // Tagged "TextFile" like plain files, so the location does not tell pages from
                    // files. Lines are scanned one at a time, so an address split across a line
                    // break is not found.
                    addressList.AddRange(GetBy(oneLine, "TextFile"));
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
            finally
            {
                if (sr != null) sr.Close();
            }
            return addressList;
        }

        public static List<EmailAddress> GetBy(TextFile theTextfile)
        {
            List<EmailAddress> addressList = new List<EmailAddress>();
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(theTextfile.SourcePath);
                while (!sr.EndOfStream)
                {
                    string oneLine = sr.ReadLine();
                    addressList.AddRange(GetBy(oneLine, "TextFile"));
                }
            }
            catch (Exception ex)
            {
                Log.Add("Can not open this file :" + theTextfile.SourcePath, ex);
            }
            finally
            {
                if (sr != null) sr.Close();
            }

            return addressList;
        }

        public static List<EmailAddress> GetBy(FileBase file)
        {
            List<EmailAddress> addressList = new List<EmailAddress>();

            TextReader sr = null;
            try
            {
                // FilterReader extracts the document's text, which is scanned in one piece under
                // the "iFilter" location.
                sr = new FilterReader(file.SourcePath);
                string text = sr.ReadToEnd();
                addressList.AddRange(GetBy(text, "iFilter"));
            }
            catch (Exception ex)
            {
                Log.Add("Can not open this file :" + file.SourcePath, ex);
            }
            finally
            {
                if (sr != null) sr.Close();
            }

            return addressList;
        }

        public static bool IsPossibleIncludedBouncedAddress(MessageBase bouncedemail)
        {
            // Only EMAIL items can count as bounces; every other type gives false.
            if (!(bouncedemail is EMAIL))
                return false;

            EMAIL oneemail = (EMAIL)bouncedemail;
            // Sender prefixes are compared in lower case, but the body phrases below are matched
            // case-sensitively, so "user unknown" in lower case does not count.
            string from = oneemail.FROM.ToLower();
            if (from.StartsWith("mailer-daemon@"))
                return true;


            if (from.StartsWith("postmaster@"))
                return true;

            string body = oneemail.Body;

            // If your e-mail is a bounced email...
            if (body.IndexOf("No Such User") >= 0)
                return true;

            // If your e-mail is a bounced email...
            if (body.IndexOf("I'm afraid I wasn't able to deliver your message to the following addresses.") >= 0)
                return true;

            // If your e-mail is a bounced email...
            if (body.IndexOf("The following addresses had permanent fatal errors") >= 0)
                return true;

            // If your e-mail is a bounced email...
            if (body.IndexOf("User unknown") >= 0)
                return true;

            // If your e-mail is a bounced email...
            if (body.IndexOf("Unable to deliver message to the following address(es).") >= 0)
                return true;


            return false;
        }
    }


}
