/*
 * Holds one Redemption RDO session, logged on to a mail profile, and manages the mail store files
 * attached to it. Instance builds the session on first use and builds it again whenever an earlier
 * logon left no session. Add attaches a store file once per full path and caches it in a static
 * dictionary. Remove detaches the store and releases the COM object so the file is no longer
 * locked. ClearUp detaches every store carrying this class's store name, and Close logs off and
 * releases the session.
 */
using System;
using System.Collections.Generic;
using Redemption;
using Microsoft.Win32;

namespace SydeNo.Outlook
{
    public class Connection
    {
        /// <summary>
        /// Backing field for Instance.
        /// </summary>
        private   static Connection _connection = null;
        private RDOSession CurrentSession;
        /// <summary>
        /// Static, so every Connection shares it. It maps a full file path to the store attached
        /// for that path.
        /// </summary>
        static Dictionary<string, RDOPstStore> PSTFileList = new Dictionary<string, RDOPstStore>();

        public string CurrentProfileName = "";
        public string DefaultProfileName = "ForSydeNoOnly";
        /// <summary>
        /// Getter for the shared connection. When the last construction failed to log on,
        /// CurrentSession is still null, so each access tries again with a fresh default-profile
        /// Connection.
        /// </summary>
        public  static Connection Instance
        {
            get
            {
                if (_connection == null)
                    _connection = new Connection();

                if (_connection.CurrentSession == null)
                    _connection = new Connection();
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

        /// <summary>
        /// Opens a .msg file through the shared session. It returns null and logs the error instead
        /// of throwing.
        /// </summary>
        public static RDOMail GetBy(string themsgfilepath)
        {
            try
            {
                return Instance.Load(themsgfilepath);
            }
            catch (Exception Exx)
            {
                Log.Add(Exx);
                return null;
            }
        }

        /// <summary>
        /// Creates the default profile and logs on to it. A failed logon is only logged, which
        /// leaves CurrentSession null.
        /// </summary>
        public Connection()
        {
           

            Profile.CreateProfile(this.DefaultProfileName);
            this.Login(DefaultProfileName); 
        }
        public Connection(string theProfileName)
        {
            
            this.Login(theProfileName);
        }
        /// <summary>
        /// Display name given to every store that Add attaches. ClearUp uses it to find those
        /// stores again.
        /// </summary>
        string StoreName = @"MC added PST";
        public RDOStores StoreList
        {
            get
            {
                return CurrentSession.Stores;
            }
        }
        /// <summary>
        /// Creates the profile if needed, creates an RDO session from its ProgID and logs on with
        /// it. On any failure the session field is left null and the error is logged.
        /// </summary>
        void Login(string theProfileName)
        {
            try
            {
                // A session that already exists is kept, so calling Login twice never replaces the
                // session.
                if (CurrentSession != null)
                    return;

                Profile.CreateProfile(theProfileName);
             
                CurrentSession = new RDOSession();

                this.CurrentSession.Logon(theProfileName, "", false, true, 0, true);
                this.CurrentProfileName = theProfileName;

            }
            catch (Exception Exx)
            {
                // Both the ProgID lookup and the logon end up here when they fail, so a missing
                // Redemption registration also shows up only as this log line. A session that did
                // not log on is dropped, so Instance tries again.
                Log.Add(Exx, "Can not login Profile: " + theProfileName);
                CurrentSession = null;
                
            }
        }
        
        /// <summary>
        /// Detaches every store in the session whose name matches StoreName, including stores
        /// attached in earlier runs.
        /// </summary>
        public void ClearUp()
        {
            try
            {
                if (CurrentSession == null)
                    return;

                foreach (RDOStore store  in CurrentSession.Stores)
                {
                    // Remove(object) is used here rather than the path overload, so PSTFileList
                    // is emptied below instead.
                    if (store.Name == this.StoreName)
                        this.Remove(store);
                }
                // A later Add then attaches its file again instead of returning a detached store.
                PSTFileList.Clear();
            }
            catch (Exception Exx)
            {
                Log.Add(Exx, "Can not clear up: " );
            }
        }
       
        /// <summary>
        /// Returns the store for theFullName, attaching the file with the ANSI or Unicode store
        /// type on first use. If attaching throws, it returns null and caches nothing, so a later
        /// call tries again.
        /// </summary>
        public RDOPstStore Add(string theFullName, bool thePSTUnicodeFormat)
        {
            bool canNotSaveFileNameAsUnicode = false;
            int encodingFormat = (int)rdoStoreType.olStoreANSI;
            if (thePSTUnicodeFormat && canNotSaveFileNameAsUnicode)
                encodingFormat = (int)rdoStoreType.olStoreUnicode;
            else
                encodingFormat = (int)rdoStoreType.olStoreANSI;
            

            RDOPstStore newstore = null;
            try
            {
                // A repeated path gets the cached store back, so the same file is never attached
                // twice.
                if (PSTFileList.ContainsKey(theFullName))
                {
                    return PSTFileList[theFullName];
                    
                }
                  
                 // AddPSTStore creates the file if it does not exist. The store's display name is
                 // set to StoreName.
                 newstore =  (RDOPstStore)this.CurrentSession.Stores.AddPSTStore(theFullName, encodingFormat, StoreName);
                 PSTFileList.Add(theFullName, newstore);
            
            }
            catch (Exception Exx)
            {
                Log.Add(Exx);
            }
            return newstore;

        }
        /// <summary>
        /// Detaches the store cached for filename, releases its COM object and drops the cache
        /// entry. A path that is not cached is ignored.
        /// </summary>
        public void Remove(string filename)
        {
            RDOPstStore store;
            if (PSTFileList.TryGetValue(filename, out store))
            {
                //The file will be unlocked.
               store.Remove();

               // FinalReleaseComObject drops every runtime reference to the store. Without it the
               // file can stay locked until garbage collection runs.
               if (System.Runtime.InteropServices.Marshal.IsComObject(store))
               {
                   System.Runtime.InteropServices.Marshal.FinalReleaseComObject(store);
               }

               PSTFileList.Remove(filename);
               store = null;
            }
        }

        /// <summary>
        /// Detaches and releases any object that can be cast to RDOPstStore. It does not touch
        /// PSTFileList, and a failed cast is only logged.
        /// </summary>
        public void Remove(object store)
        {
            try
            {
                RDOPstStore Rstore;
                     Rstore = (RDOPstStore)store;
                //The file will be unlocked.
                            Rstore.Remove();

                            if (System.Runtime.InteropServices.Marshal.IsComObject(Rstore))
                            {
                                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(Rstore);
                            }
                            Rstore = null;
            }
            catch (Exception Exx)
            {
                Log.Add(Exx);
            }
        }

        /// <summary>
        /// Opens a message from a .msg file. It throws if the session is null or the file cannot be
        /// read, unlike GetBy, which catches the error.
        /// </summary>
        public RDOMail Load(string theMSGFileName)
        {
            return this.CurrentSession.GetMessageFromMsgFile(theMSGFileName, false);
        }
        /// <summary>
        /// Logs off and releases the session COM object. Afterwards the Instance getter will build
        /// a new connection. Calling it with no session does nothing.
        /// </summary>
        public void Close()
        {
            if (CurrentSession == null)
                return;

            try
            {
                this.CurrentSession.Logoff();

                if (System.Runtime.InteropServices.Marshal.IsComObject(CurrentSession))
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(CurrentSession);
                }

                CurrentSession = null;
            }
            catch (Exception Exx)
            {
                Log.Add(Exx);
            }

        }
    }
}
