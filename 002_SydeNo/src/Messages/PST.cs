/*
 * Represents a personal folders file as a message to scan. The constructor records paths and size,
 * then hashes the file. Any failure marks the instance Error instead of throwing. Enumeration
 * opens the store, yields its root folder and then removes the store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SydeNo.Messages
{
    /// <summary>
    /// PST message
    /// </summary>
    public class PST : MessageBase
    {
        public PST(string theSourcePath, string theLogicalPath)
        {
            try
            {
                SourcePath = theSourcePath;
                LogicalPath = theLogicalPath;
                FileSize = new FileInfo(theSourcePath).Length;
                Init();
                HashFile(theSourcePath);
            }
            catch(Exception e)
            {
                Status = "Error";
                ErrorMessage = e.Message;
                Log.Add(e);
            }
        }

        /// <summary>
        /// When Hash.CheckFile returns false, the file is reported as in use and no hash is set.
        /// </summary>
        private void HashFile(string theSourcePath)
        {
            if (Common.Security.Hash.CheckFile(theSourcePath))
                _HashCode = Common.Security.Hash.File(theSourcePath);
            else
            {
                Status = "Error";
                ErrorMessage = "it is being used by another process.";
            }
        }

        /// <summary>
        /// A new row (ID 0) gets a full Save, while an existing one only gets SaveMeta. In both
        /// cases Status is Finished before UpdateStatusAndHash writes it.
        /// </summary>
        public override void Save()
        {
            TimeLastCheck = DateTime.Now;
            if (ID == 0)
            {
                Status = "Finished";
                SydeNo.Database.Message.Create().Save(this);
                SydeNo.Database.Message.Create().UpdateStatusAndHash(this);
            }
            else
            {
                Status = "Finished";
                SydeNo.Database.Message.Create().SaveMeta(this);
                SydeNo.Database.Message.Create().UpdateStatusAndHash(this);
            }
        }

        public override IEnumerator<MessageBase> GetEnumerator()
        {
            try
            {
                Redemption.RDOPstStore RDOObject = Outlook.Connection.Instance.Add(SourcePath,false);
                if (RDOObject == null)  yield break;
                // The finally block runs when the enumerator ends or is disposed. The store is
                // removed even when opening it returned null.
                yield return new ExchangeFolder(RDOObject.IPMRootFolder, SourcePath + @"/Root", LogicalPath);
            }
            finally
            {
                Outlook.Connection.Instance.Remove(SourcePath);
            }
        }
    }
}
