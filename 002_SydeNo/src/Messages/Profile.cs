/*
 * Represents one mail profile as a message. It yields a folder for each matching store in that
 * profile and saves its own row. Enumeration replaces the shared connection instance, so only one
 * profile is open at a time. The hash comes from the profile name string.
 */
using System;
using System.Collections.Generic;
using Redemption;
using SydeNo.Outlook;

namespace SydeNo.Messages
{
	public class Profile : MessageBase
	{
		public Profile(string theProfileName, string theLogicalPath)
		{
			SourcePath = theProfileName;
			LogicalPath = theLogicalPath;

			_HashCode = Common.Security.Hash.String(theProfileName);
		}

		private string _ProfileName;
		public string ProfileName
		{
			get	
			{
				if (_ProfileName==null)
				{
					string Temp = SourcePath.ToLower();
					Temp = Temp.Replace("outlookprofile://", "");
					string[] segment = Temp.Split("/".ToCharArray());
					_ProfileName = segment[0];
				}
				return _ProfileName;
            }
		}

		private string CurrentPath(string storename)
		{
			string parent = "outlookprofile://" + ProfileName;
			return (parent.ToLower() + "/" + storename.ToLower());			
		}

		private bool IsRightStore(string storename)
		{
			string parent = "outlookprofile://" + ProfileName;
			string childpath = parent.ToLower() + "/" + storename.ToLower();

			// A path naming just the profile accepts every store; a longer path accepts only
			// the store whose lowercased path it starts with, up to a separator.
			if (parent.ToLower() == SourcePath.ToLower() ) return true;
		
			if ((SourcePath.ToLower() + "/").StartsWith(childpath + "/")) return true;

			return false;
		}

      

		public override void Save()
		{
			TimeLastCheck = DateTime.Now;
			// ID 0 means no row exists yet, so the full Save runs; otherwise only metadata is
			// written.
			if (ID==0)
			{	
				Status = "Finished";
				Database.Message.Create().Save(this);
				Database.Message.Create().UpdateStatusAndHash(this);
			}
			else 
			{
				Status = "Finished";
				Database.Message.Create().SaveMeta(this);
				Database.Message.Create().UpdateStatusAndHash(this);
			}	
		}

        public override IEnumerator<MessageBase> GetEnumerator()
        {
            SydeNo.Outlook.Connection.Instance.Close(); //in case the profile is Open before
            // The stores are read from this profile's own connection: Instance would put a
            // default-profile connection in place of one that failed to log on.
            Outlook.Connection connection = new Outlook.Connection(this.ProfileName);
            SydeNo.Outlook.Connection.Instance = connection;
            Redemption.RDOStores StoreList = connection.StoreList;

            foreach (object o in StoreList)
            {
                RDOStore TheStore = (RDOStore)o;
                if (!IsRightStore(TheStore.Name)) continue;

                string currentPath = CurrentPath(TheStore.Name);
                // Each store's root folder is yielded with a lowercased profile/store path.
                yield return new ExchangeFolder(TheStore.IPMRootFolder, currentPath, LogicalPath);
            }
            yield break;
        }
    }
}
