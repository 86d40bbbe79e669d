/*
 * Base type for every crawled item. It holds the shared metadata, persists itself through
 * Database.Message, and acts as an enumerable node whose children are further items. Create picks
 * the concrete subclass from the detected file type, Init fills the type and file-system times,
 * and Save uses hash and ID to decide between inserting a row, rewriting metadata or only
 * refreshing status. The base enumerator yields nothing, so containers override GetEnumerator to
 * expose their contents. Two events let subclasses report errors and discovered messages to
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace SydeNo.Messages
{
    public class MessageBase : IEnumerable<MessageBase>
    {
        public delegate void FoundError(string theErrorMessage);
        FoundError afterFoundError;
        public event FoundError AfterFoundError
        {
            add
            {
                // Subscription locks the instance, so adding and removing handlers from several
                // threads does not lose any of them; the same holds for AfterMetOneMessage.
                lock (this)
                {
                    afterFoundError += value;
                }
            }

            remove
            {
                lock (this)
                {
                    afterFoundError -= value;
                }
            }
        }

        protected void AfterFoundOneError(string theErrorMessage)
        {
            // Raising the event with no subscribers does nothing.
            if (afterFoundError == null) return;
            afterFoundError(theErrorMessage);

        }

        public delegate void MetOneMessage(MessageBase oneMessage);
        MetOneMessage afterMetOneMessage;
        public event MetOneMessage AfterMetOneMessage
        {
            add
            {
                lock (this)
                {
                    this.afterMetOneMessage += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.afterMetOneMessage -= value;
                }
            }
        }

        /// <summary>
        /// Subclasses call this to hand each discovered message to AfterMetOneMessage subscribers.
        /// </summary>
        protected void AfterMetMessage(MessageBase oneMessage)
        {
            if (afterMetOneMessage == null) return;
           
            afterMetOneMessage(oneMessage);
        }

        public MessageBase()
        {
        }

        public MessageBase(long id)
        {
            LoadBase(id);
        }

        /// <summary>
        /// Copies only ID, type, source path, hash and status from the row read by
        /// Database.Message.GetBy; all other fields keep their defaults. If the read fails, GetBy's
        /// blank or partly filled object is copied instead.
        /// </summary>
        protected void LoadBase(long id)
        {
            MessageBase loaded = Database.Message.GetBy(id);
            ID = loaded.ID;
            FileTypeID = loaded.FileTypeID;
            SourcePath = loaded.SourcePath;
            HashCode = loaded.HashCode;
            Status = loaded.Status;
        }

        ~MessageBase()
        {
            // When the object is collected, the ContainerCache entry keyed by SourcePath is
            // deleted.
            ContainerCache.Delete(SourcePath);
        }
       
        public static MessageBase Create(string theSourcePath)
        {
            // Given a source file name, return a new object
            try
            {
                // The source path doubles as the logical path. Any exception yields an empty
                // MessageBase instead of propagating.
                return Create(theSourcePath, theSourcePath);
            }
            catch (System.Exception e)
            {
                Log.Add("Error while create a message", e);
                return new MessageBase();
            }
        }

        public static MessageBase Create(string theSourcePath, string theLogicalPath)
        {
            // TypeIdentifier classifies the path, and its FileTypeID selects the subclass below.
            // For example, both 336 and 2724 produce a PST.
            var fileFormat = new TypeIdentifier(theSourcePath);

            var message = new MessageBase();

            switch (fileFormat.FileTypeID)
            {
                case 1:
                    message = new Diretory(theSourcePath);
                    break;
                case MessageType.ID_URL_2:
                    message = new WebPage(theSourcePath, theLogicalPath);
                    break;
                case MessageType.ID_ZIP_12:
                    message = new Messages.Decompressors.ZIP(theSourcePath, theLogicalPath);
                    break;
                case MessageType.ID_MSG_148:
                    message = new RDO(theSourcePath, theLogicalPath);
                    break;
                case MessageType.ID_PST_336:
                case 2724:
                    message = new PST(theSourcePath, theLogicalPath);
                    break;
                case MessageType.ID_NSF_900:
                    message = new Messages.Lotus.NSF(theSourcePath, theLogicalPath);
                    break;
                case MessageType.ID_OutlookProfile_9998:
                    message = new Profile(theSourcePath, theLogicalPath);
                    break;
                default:
                    // Unlisted types become a TextFile when their type description counts as text,
                    // otherwise a generic FileBase.
                    if (TextFile.IsTextFile(fileFormat.Description))
                        message = new TextFile(theSourcePath, theLogicalPath);
                    else
                        message = new FileBase(theSourcePath, theLogicalPath);
                    break;
            }
            // The detected ID is set afterwards, so the result carries it whatever its constructor
            // did.
            message.FileTypeID = fileFormat.FileTypeID;

            return message;
        }

        public int FileTypeID;           //  1 - Directory, 2 - Web page, 12 - Zip, 148 - mail item, 336/2724 - PST, 900 - NSF, 9998 - Profile

        public string DocumentType;
        public long ID;
        public long ParentID;
        /// <summary>
        /// Underlying library object the item wraps; subclasses such as ExchangeFolder cast it
        /// back.
        /// </summary>
        public object OriginalObject;

        public DateTime TimeAccess;
        public DateTime TimeCreated;
        public DateTime TimeModified;
        public long FileSize;

        public Cache ContainerCache = new Cache();

        //--------Fulltext
        protected string _FulltextString;
        public virtual string FulltextString
        { get { return _FulltextString; } set { _FulltextString = value; } }

        //----- Name and path

        public string Status = "Finished";
        /// <summary>
        /// ErrorMessage accompanies Status "Error". Status takes the values Finished, Existed and
        /// Error here, and Found skips rows that are still Waiting or Running.
        /// </summary>
        public string ErrorMessage = "";
        public DateTime TimeLastCheck = DateTime.Now;
        public string _Path = "";
        public string SourcePath
        {
            get { return _Path; }
            set { _Path = value; }
        }

        private string _LogicalPath = "";
        public string LogicalPath
        {
            get { return _LogicalPath; }
            set { _LogicalPath = value; }
        }

        /// <summary>
        /// Falls back to the raw LogicalPath when GetFileName throws.
        /// </summary>
        public string OriginalFileName
        { get { 
          
              try
              {
                  return System.IO.Path.GetFileName(this.LogicalPath);
              }
              catch (System.Exception e)
              {
                  Log.Add(this.LogicalPath, e);
                  return this.LogicalPath;
              } 
          } }

        //----- Email meta data 
        public string Owner;

        #region IEnumerable<MessageBase> Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion


        public virtual void Init()
        {
            // The type is detected again from SourcePath, so Init overwrites what Create set.
            var fileFormat = new TypeIdentifier(SourcePath);
            DocumentType = fileFormat.Description;
            FileTypeID = fileFormat.FileTypeID;
            try
            {
                // For a missing file the times keep FileInfo's defaults and reading Length throws.
                // The exception is caught and logged, which leaves FileSize unchanged.
                System.IO.FileInfo f = new System.IO.FileInfo(SourcePath);

                TimeAccess = f.LastAccessTime;
                TimeCreated = f.CreationTime;
                TimeModified = f.LastWriteTime;
                FileSize = f.Length;

            }
            catch (System.Exception e)
            {
                Log.Add(e);
            }
        }

        public virtual void Save()
        {
            TimeLastCheck = DateTime.Now;
            // An Error status is written as it is. Otherwise Found looks up the hash, and on a
            // match ID becomes the existing row's ID and the item is marked Existed without any
            // insert.
            if (Status == "Error")
            {
                Database.Message.Create().UpdateStatusAndHash(this);
            }
            else if (Database.Message.Found(this))
            {
                Status = "Existed";
                Database.Message.Create().UpdateStatusAndHash(this);
            }
            else if (ID == 0)
            {
                Status = "Finished";
                Database.Message.Create().Save(this);
                Database.Message.Create().UpdateStatusAndHash(this);
            }
            else
            {
                // An item that already has an ID keeps its MESSAGE row and only has its
                // type-specific metadata written again.
                Status = "Finished";
                Database.Message.Create().SaveMeta(this);
                Database.Message.Create().UpdateStatusAndHash(this);
            }
        }

        public virtual void SaveFulltext(string theFulltextFileName)
        {
            SaveFulltext(theFulltextFileName, Encoding.Default);
        }

        public virtual void SaveFulltext(string theFulltextFileName, System.Text.Encoding theEncoding)
        {
            try
            {
                System.IO.StreamWriter f = null;

                // Passing Encoding.Default selects the constructor without an encoding, which
                // writes UTF-8 without a byte order mark.
                if (theEncoding == System.Text.Encoding.Default)
                    f = new System.IO.StreamWriter(theFulltextFileName);
                else
                    f = new System.IO.StreamWriter(theFulltextFileName, false, theEncoding);
                // Exceptions are caught below, so SaveFulltext never throws to its caller; the
                // writer is closed either way.
                using (f)
                {
                    f.Write(this.FulltextString);

                    f.Close();
                }
            }
            catch (System.Exception e)
            {
                Log.Add("Can not save fulltext. ", e);
            }
        }

        internal string _HashCode = "";
        public virtual string HashCode
        { get { return _HashCode; } set { _HashCode = value; } }

        public static bool Exists(string theFullPath)
        {
            // True when the database layer returns a positive ID for the path. The base
            // Database.Message.Exists throws, so Access or SQL Server must be selected.
            if (Database.Message.Create().Exists(theFullPath) > 0)
                return true;
            else
                return false;
        }

       internal string _NickName = "";
        public virtual string Name
        {
            get
            {
                // The name is computed once from LogicalPath and cached. For example,
                // "C:/mail/box.pst" becomes "C:\mail\box.pst", its parent "C:\mail\" is removed,
                // and "box.pst" remains; a parent that is a root such as "C:\" already ends in the
                // separator. If this throws, for instance on an empty path, the name stays empty and
                // is tried again on the next read.
                if (_NickName == "")
                {
                    try
                    {
                        string logicalPath = LogicalPath.Replace("/", "\\");
                        string theParentPath = System.IO.Path.GetDirectoryName(logicalPath);
                        _NickName = logicalPath.Replace(theParentPath.Replace("/", "\\").TrimEnd('\\') + "\\", "");
                    }
                    catch (System.Exception e)
                    {
                        Log.Add(e);
                    }
                }
                return _NickName;
            }
            set { _NickName = value; }
        }

        public override string ToString()
        {
            return "";
        }

        public virtual IEnumerator<MessageBase> GetEnumerator()
        {
            // Leaf items have no children; container subclasses override this.
            yield break;
        }
    }
}
