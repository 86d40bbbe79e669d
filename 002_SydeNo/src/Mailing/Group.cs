using System;
using System.Collections.Generic;
using System.Data;
using Common.RegistryHelper;

namespace SydeNo.Mailing
{
    public  class Group
    {

        public long ID = 0;
        public string Name;

        public void Update()
        {
            SydeNo.Database.EMailGroup.SaveDB(this);
        }
       

        public static void Remove(string oneAddress,string theGroupName)
        {
            long groupId = Database.EMailGroup.GetIDBy(theGroupName);
            Database.EMailGroup.DeleteAddressBy(groupId, oneAddress);
        }

        public static void CopyInto(string oneAddress,string theGroupName)
        {
            long groupId = Database.EMailGroup.GetIDBy(theGroupName);
            if (groupId == 0)
            {
                Create(theGroupName);
                groupId = Database.EMailGroup.GetIDBy(theGroupName);
            }
            Group newGroup = new Group();
            newGroup.Name = theGroupName;
            newGroup.ID = groupId;

            EmailAddress newAddress = new EmailAddress();
            newAddress.CurrentGroup = newGroup;
            newAddress.Address = oneAddress.ToLower();
            newAddress.TimeFound = DateTime.Now;

            newAddress.SaveDirect();
        }

        public static void Copy(string theSource ,string theTartget)
        {
            long idSource = Database.EMailGroup.GetIDBy(theSource);
            if (idSource == 0) return;
            long idTarget = Database.EMailGroup.GetIDBy(theTartget);
            if (idTarget == 0)
            {
                Create(theTartget);
                idTarget = Database.EMailGroup.GetIDBy(theTartget);
            }
            Group group = new Group();
            group.Name = theTartget;
            group.ID = idTarget;

            List<string> sourceList = GetBy(theSource);
            List<string> targetList = GetBy(theTartget);

            foreach (string one in sourceList)
            {
                if (targetList.Contains(one)) continue;
                
                EmailAddress newAddress = new EmailAddress();
                newAddress.CurrentGroup = group;
                newAddress.Address = one.ToLower();
                newAddress.TimeFound = DateTime.Now;
                
                newAddress.SaveDirect();
            }

        }

        public static void Deduplicate(string theSource)
        {
            string messyname = "Backup of " + theSource + Guid.NewGuid().ToString();
            // Create keeps the last 100 characters of a name; the backup is looked up by that one.
            if (messyname.Length > 100) messyname = messyname.Substring(messyname.Length - 100, 100);
            Copy(theSource, messyname);
            Delete(theSource);
            ReName(messyname,theSource);
        }

        public static DataTable List()
        {
             return SydeNo.Database.EMailGroup.List();
        }

        public static void Create(string theGroupName)
        {
            Group one = new Group();
            if (theGroupName.Length > 100)
                theGroupName = theGroupName.Substring(theGroupName.Length - 100, 100);
            one.Name = theGroupName;
            one.Update();
        }

        public static void Delete(string theGroupName)
        {
            SydeNo.Database.EMailGroup.Delete(theGroupName);
         }
        
        public static void Split(string theGroupName,int NumerPerGroup)
        {
            List<string> addessList = GetBy(theGroupName);
            int groupindex = 1;
            int addressindex = 0;

            foreach (string one in addessList)
            {
                string nameGroup = groupindex.ToString("00") + " part " + theGroupName;
                CopyInto(one, nameGroup);
                addressindex++;
                if (addressindex == NumerPerGroup)
                {
                    addressindex = 0;
                    groupindex++;
                }
            }

        }

        public static void Top(string theSourceGroupName, string theDestinationGroupName,int topNumber)
        {
            List<string> sourceList = GetBy(theSourceGroupName);
            int counter = 0;
            foreach (string one in sourceList)
            {
                CopyInto(one, theDestinationGroupName);
                counter++;
                if (counter == topNumber) return;
            }

        }

        public static void SearchEndWith(string theSourceGroupName,string theDestinationGroupName,string theDomainName)
        {
            theDomainName = theDomainName.ToLower();
            List<string> sourceList = GetBy(theSourceGroupName);
            foreach (string one in sourceList)
            {
                if(one.ToLower().EndsWith(theDomainName))
                CopyInto(one, theDestinationGroupName);
            }
        }

        public static void SearchBeginWith(string theSourceGroupName, string theDestinationGroupName, string theStartString)
        {
            theStartString = theStartString.ToLower();
            List<string> sourceList = GetBy(theSourceGroupName);
            foreach (string one in sourceList)
            {
                if(one.ToLower().StartsWith(theStartString))
                CopyInto(one, theDestinationGroupName);
            }
        }

        public static void Search(string theSourceGroupName, string theDestinationGroupName, string theIncludedstring)
        {
            theIncludedstring = theIncludedstring.ToLower();
            List<string> sourceList = GetBy(theSourceGroupName);
            foreach (string one in sourceList)
            {
                if(one.ToLower().IndexOf(theIncludedstring)>=0)
                CopyInto(one, theDestinationGroupName);
            }
        }

        public static void ReName(string theOld,string theNew)
        {
            if (theOld == "Default" || theOld == "BlackList") return;
            long newGroupId = Database.EMailGroup.GetIDBy(theNew);
            if (newGroupId != 0) return;
            long oldGroupId = Database.EMailGroup.GetIDBy(theOld);
            if (oldGroupId == 0) return;
            Database.EMailGroup.Rename(theNew, oldGroupId);
        }

        public static void Exlcude(string target,string blacklist)
        {
            List<string> excludedList = ExportToList(blacklist);
            foreach (string one in excludedList)
            {
                SydeNo.Mailing.Group.Remove(one, target);
            }
        }

        public static void Merge(string  target,string source)
        {
            List<string> targetList = ExportToList(target);
            List<string> sourceList = ExportToList(source);

            foreach (string one in sourceList)
            {
                if (targetList.Contains(one)) continue;
                Group.CopyInto(one, target);
            }
        }

        public static void Export(string EmaillistFileName, bool WithLocation)
        {
                try
                {
                    DataSet ds = null;
                    if (WithLocation)
                        ds = SydeNo.Database.EmailAddress.EmailListwithLocation();
                    else
                        ds =SydeNo.Database.EmailAddress.UniqueEmailList();

                    if (ds.Tables.Count == 0) return;

                    SydeNo.Database.CSV.Base.DataTable2CSV(ds.Tables[0], EmaillistFileName, ",");
                }
                catch (Exception ex)
                {
                    Log.Add(ex, "Error while extracting email address");
                }
        }

        public static string ExportEmail(bool WithLocation, string emailfilename)
        {
            string result;
            try
            {
                result = "Email address has been exported into " + emailfilename;
                if (Common.License.Base.CurrentLicense.IsValid())
                    SydeNo.Mailing.Group.Export(emailfilename,WithLocation);
                else
                {
                    SydeNo.Mailing.Group.Export(emailfilename, 3);
                    result += ". It is trial version, only first 3 email address can be exported";
                }

                System.Diagnostics.Process.Start(emailfilename);
                return result; 
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
            return "error";
        }
        

        public static void Export(string EmaillistFileName, int top)
        {
                try
                {
                    DataSet ds = SydeNo.Database.EmailAddress.UniqueEmailList(top);

                    if (ds.Tables.Count == 0) return;

                    SydeNo.Database.CSV.Base.DataTable2CSV(ds.Tables[0], EmaillistFileName, ",");
                }
                catch (Exception ex)
                {
                    Log.Add(ex, "Error while extracting email address");
                }
 
        }
        
         public static string Export(string theGroupName,string EmaillistFileName)
        {
            string result = "Email address has been exported into " + EmaillistFileName;
                try
                {
                    DataTable dt = SydeNo.Database.EMailGroup.GetEmailListBy(theGroupName);
                    SydeNo.Database.CSV.Base.DataTable2CSV(dt, EmaillistFileName, ",");

                    if (!Common.License.Base.CurrentLicense.IsValid())
                        result += ". It is trial version, only first 3 email address can be exported";


                    System.Diagnostics.Process.Start(EmaillistFileName);
                }
                catch (Exception ex)
                {
                    Log.Add(ex, "Error while extracting email address");
                }
                return result;
        }

          public static List<string> ExportToList(string theGroupName)
        {
            List<string> result = new List<string>();
            try
            {
                DataTable dt = SydeNo.Database.EMailGroup.GetEmailListBy(theGroupName);

                for (int index = 0; index < dt.Rows.Count; index++)
                {
                    if (index == 3 && !Common.License.Base.CurrentLicense.IsValid())
                    {
                       break;
                    }
                    string address = (string)(dt.Rows[index][0]);
                    address = address.ToLower();
                    if (result.Contains(address))
                        continue;
                    result.Add(address);
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex, "Error while extracting email address");
            }
            return result;
        }

        public static string ExportToClipboard(string theGroupName)
        {
            string result = "";
            try
            {
                DataTable dt = SydeNo.Database.EMailGroup.GetEmailListBy(theGroupName);

                for (int index = 0; index < dt.Rows.Count; index++)
                {
                    if (index == 3 && !Common.License.Base.CurrentLicense.IsValid())
                    {
                        break;
                    }

                    result += (string)(dt.Rows[index][0]) + ";";
                }
                System.Windows.Forms.Clipboard.SetText(result);
            }
            catch (Exception ex)
            {
                Log.Add(ex, "Error while extracting email address");
            }
            return result;
        }

        public static void ImportFromClipboard(string theGroupName ,string result)
        {
            List<string> allemail = EmailAddress.Extract(result);
            foreach (string one in allemail)
            {
                CopyInto(one, theGroupName);
            }
        }
        public static void Synchronize  ()
        {
           string groupString = "Default";
            Group  defaultgroup = new Group();
            defaultgroup.Name = groupString;
            defaultgroup.Update();

            DataTable dt = SydeNo.Database.EMailGroup.UniqueList();
            
            List<string> existingEmailAddresses = GetBy ("Default");

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                
                    string one = (string)dt.Rows[i][0];
                one = one.Trim();
                if (existingEmailAddresses.Contains(one)) { continue ; }
                EmailAddress newaddress = new EmailAddress();
                newaddress.CurrentGroup = defaultgroup;
                newaddress.Address = one;
                newaddress.TimeFound = SydeNo.Database.EmailAddress.GetTimeFoundby(one);
                newaddress.Save();
            }
        }

        public static List<string> GetBy(string theGroupName)
        {
            List<string> result = new List<string>();

            DataTable dt = SydeNo.Database.EMailGroup.GetEmailListBy(theGroupName);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string one=(string)dt.Rows[i][0];
                one = one.Trim();
                if (result.Contains(one)) continue;
                result.Add(one);
            }
            return result;
        }



    }
}
