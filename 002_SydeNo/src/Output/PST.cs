/*
 * Copies mails into one mail store file, rebuilding each mail's folder path inside it. Target
 * attaches the file through the shared Outlook connection on first use. Export checks the message,
 * finds or creates the target folder, and copies the mail while keeping its sent flag, author and
 * last modifier, times, read state and a reference to the source EntryID. Clear, which the
 * finalizer also calls, detaches the file again.
 */
using System;
using System.Collections.Generic;
using SydeNo.Outlook;
using SydeNo.Messages;

using Redemption;

namespace SydeNo.Output
{
    public class PST : Base
    {
        RDOPstStore _Target = null;

        /// <summary>
        /// Attaches FullName as a store on first access and keeps it. Connection.Add returns null
        /// on failure, in which case the next access tries again.
        /// </summary>
        RDOPstStore Target
        {
            get
            {
                if (_Target == null)
                {
                    _Target = Connection.Instance.Add(FullName, true);
                    
                 }
                return _Target;
            }
        }

        /// <summary>
        /// Detaches the store if the object is collected without Clear having been called.
        /// </summary>
        ~PST()
        {
            this.Clear();
        }
        /// <summary>
        /// Detaches the file by path through the shared connection, which releases the file lock.
        /// It does nothing if Target was never used.
        /// </summary>
        public override void Clear()
        {
            
            if (_Target == null)
                return;
            
           Connection.Instance.Remove(this.FullName);
           _Target = null;
        }
        /// <summary>
        /// Exports one message and records the outcome in its Status, ErrorMessage and this
        /// output's counters.
        /// </summary>
        public override void Export(MessageBase oneMessage)
        {
            // A message that already failed is skipped, and its error details stay as they are.
            if (oneMessage.Status == "Error")
                return;
            
            // Status is set to Finished before the type check, so messages that are not RDO end as
            // Finished without being copied.
            oneMessage.Status = "Finished";
            oneMessage.ErrorMessage = "";
            if (!(oneMessage is RDO))
                return;

            try
            {
                RDOMail item = (RDOMail)oneMessage.OriginalObject;
                RDOFolder TargetFolder = CreateTargetFolder(item, this.Target);
                SaveMessageToPSTFolder(item, TargetFolder);
                this.MessageCount++;
            }
            catch (Exception Exx)
            {
                oneMessage.Status = "Error";
                oneMessage.ErrorMessage = "Error when copy a message. " + Exx.Message + "; " + oneMessage.SourcePath;
                this.MessageErrorNumber++;
                
                Log.Add(Exx);
            }
        }
        #region Move to PST
        /// <summary>
        /// Rebuilds the source folder path of item under the destination root folder and returns
        /// the innermost folder. If a step throws, the error is logged and the folder reached so
        /// far is returned, which is null if nothing was reached.
        /// </summary>
        RDOFolder CreateTargetFolder(RDOMail item, RDOPstStore destinationStore)
        {
            Stack<string> Items = new Stack<string>();
            RDOFolder Target = null;
            try
            {
                RDOFolder Temp;
                try
                {
                    Temp = (RDOFolder)item.Parent;
                    // The walk goes upward, so the stack ends with the outermost folder on top.
                    // For Inbox\Projects, Projects is pushed first and Inbox second.
                    while (Temp.EntryID != item.Store.IPMRootFolder.EntryID)
                    {
                        Items.Push(Temp.Name);
                        Temp = Temp.Parent;
                    }
                }
                catch
                {
                    // If the parent chain cannot be walked, this name is pushed on top of any
                    // names already collected, so it becomes the outermost folder.
                    Items.Push("SydeNoFolder");
                }

                Target = destinationStore.IPMRootFolder;
                string targetstring = destinationStore.IPMRootFolder.Name;
                if (targetstring.StartsWith("Top of "))
                {
                    targetstring = targetstring.Remove(0, "Top of ".Length);
                }
                // Pops from the outermost name down: Inbox is created if missing, then Projects is
                // created inside it, and Target ends at Inbox\Projects.
                while (Items.Count > 0)
                {
                    if (Target.Folders[Items.Peek()] == null)
                    {
                        Target.Folders.Add(Items.Peek());
                    }

                    if (targetstring.Length != 0)
                        targetstring += @"\" + Items.Peek();
                    else
                        targetstring = Items.Peek();

                    Target = Target.Folders[Items.Pop()];
                }
            }
            catch (Exception Exx)
            {
                Log.Add(Exx);
            }
            return Target;
        }
        /// <summary>
        /// Creates a new note in destinationFolder, copies the source into it and carries over
        /// selected properties. Each property copy has its own try block, so one failure does not
        /// stop the rest; a failed copy of the source ends it with the exception. It returns the
        /// source's EntryID.
        /// </summary>
        string SaveMessageToPSTFolder(RDOMail source, RDOFolder destinationFolder)
        {
            // The item is added before the copy; a failed CopyTo is thrown on to Export, so the new
            // item is never saved.
            RDOMail newMessage = destinationFolder.Items.Add("IPM.Note");
            try
            {
                source.CopyTo(newMessage);
            }
            catch (Exception Exx)
            {
                Log.Add(Exx);
                throw;
            }
            newMessage.Sent = source.Sent;


            try
            {
                // Copied with the property tag the code names Author. It is set only when the
                // source holds a string.
                string Author = source.Fields[0x3FF8001E] as String;
                if (Author != null)
                    newMessage.Fields[0x3FF8001E] = Author;
            }
            catch (Exception Exx)
            {
                Log.Add(Exx, "Auther");
                
            }

            try
            {
                string LastModName = source.Fields[0x3FFA001E] as String;
                if (LastModName != null)
                    newMessage.Fields[0x3FFA001E] = LastModName;
            }
            catch (Exception Exx)
            {

                Log.Add(Exx, "LastModName");
            }

            // Named property that holds the source EntryID, so the copy can be traced back to the
            // original.
            newMessage.Fields["{0002032900000000C000000000000046}SydeNo Original EntryID"] = source.EntryID;
  
            DateTime createTime;
            try
            {
                createTime = source.CreationTime;

                // Creation and modification times are written as UTC.
                newMessage.Fields[0x30070040] = createTime.ToUniversalTime();
            }
            catch (Exception Exx)
            {
                Log.Add(Exx,"createTime");

            }

            DateTime Modification = DateTime.MinValue;
            try
            {
                Modification = source.LastModificationTime;
                newMessage.Fields[0x30080040] = Modification.ToUniversalTime();
            }
            catch (Exception Exx)
            {
                Log.Add(Exx, "LastModificationTime");
            } 


            newMessage.UnRead = source.UnRead;

            newMessage.Save();
            
            string finalEntryID = source.EntryID;
            newMessage = null;
            return finalEntryID;
        
        }
        #endregion
    }
}
