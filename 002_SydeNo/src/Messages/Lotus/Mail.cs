/*
 * Wraps a Lotus Notes document as an e-mail message for scanning. The constructor stores the
 * document, builds the logical path from the given path plus the document's universal ID, fills
 * file metadata in Init, and hashes the message. Header and body properties read Notes items
 * through GetStringBy and GetDateBy, which return "" or DateTime.MinValue for missing items.
 * Attachments are counted once and cached. Enumeration extracts each qualifying attachment into
 * the container cache and yields it as a child message.
 */
using System;
using System.Collections.Generic;
using SydeNo.Messages;
using System.IO;
using SydeNo.Mailing;

namespace SydeNo.Messages.Lotus
{
    public class Mail : EMAIL
    {
        /// <summary>
        /// OriginalObject is set in the constructor, and every property below depends on this cast.
        /// </summary>
        Domino.NotesDocument theDominoMessage
        {
            get { return (Domino.NotesDocument)OriginalObject; }
        }

        public override string EntryID
        {
            get { return theDominoMessage.UniversalID; }
        }

        /// <summary>
        /// Subjects under 23 characters are kept whole. Longer ones are cut to 20 characters plus
        /// "...", so a 30-character subject becomes 23 characters. A blank subject falls back to
        /// "Message " plus the universal ID.
        /// </summary>
        public override string Name
        {
            get
            {
                if (Subject != "")
                {
                    if (Subject.Length < 23) return Subject;
                    else return Subject.Substring(0, 20) + "...";
                }
                return "Message " + EntryID;
            }
        }
        /// <summary>
        /// int.MinValue marks the count as not yet computed, and AttachmentCount replaces it on the
        /// first read.
        /// </summary>
        int attachmentCount_ = int.MinValue;

        public Mail(Domino.NotesDocument oneMessage, string theSourcePath, string theLogicalPath)
        {
            OriginalObject = oneMessage;

            SourcePath = theSourcePath;
            // For example, path "Mail\Inbox" and ID ABC give "Mail\Inbox\MSGID[ABC]".
            LogicalPath = theLogicalPath + @"\MSGID[" + oneMessage.UniversalID + "]";
            Init();

            // The hash is taken last, once the paths and the Init values are set on this instance.
            _HashCode = Common.Security.Hash.String(this.ToString());
        }
        public override string Subject
        {
            get
            {
                return GetStringBy(theDominoMessage, "Subject");
            }
        }

        public override string FROM
        {
            get
            {
                return GetStringBy(theDominoMessage, "From");
            }
        }
        public override string TO
        {
            get
            {
                return GetStringBy(theDominoMessage, "SendTo");
            }
        }
        public override string CC
        {
            get
            {
                return GetStringBy(theDominoMessage, "CopyTo");
            }
        }
        public override string BCC
        {
            get
            {
                return GetStringBy(theDominoMessage, "bcc");
            }
        }
        public override string Body
        {
            get
            {
                return GetStringBy(theDominoMessage, "Body");
            }
        }

        public override DateTime TimeReceived
        {
            get
            {
                return GetDateBy(theDominoMessage, "DeliveredDate");
            }
        }
        public override DateTime TimeSent
        {
            get
            {
                return GetDateBy(theDominoMessage, "PostedDate");
            }
        }
        public override bool Sent
        {
            get
            {
                return true;
            }
        }

        public override string Folder
        {
            get
            {
                return @"All view";
            }
        }

        public override int AttachmentCount
        {
            get
            {
                // Counts only attachments that exist, have a non-empty Source and have type code
                // 1454. GetEnumerator applies the same test, so the count matches the children it
                // yields unless an extraction fails. A result from @AttachmentNames that is not an
                // array counts as 0.
                if (attachmentCount_ == int.MinValue)
                {
                    object o = Connection.GetobjectBy("@AttachmentNames", theDominoMessage);
                    object[] attachmentNames = o as object[];

                    int r = 0;
                    if (attachmentNames != null)
                    {
                        foreach (object one in attachmentNames)
                        {
                            if (one == null) continue;
                            Domino.NotesEmbeddedObject attach = theDominoMessage.GetAttachment(one.ToString());


                            if (attach != null && attach.type == Domino.EMBED_TYPE.EMBED_ATTACHMENT && !string.IsNullOrEmpty(attach.Source))
                            {
                                r++;
                            }
                        }
                        attachmentCount_ = r;
                    }
                    else
                    {
                        attachmentCount_ = 0;
                    }
                }
                return attachmentCount_;
            }
        }

        public override string AttachmentNameList
        {
            get
            {
                string value = "";
                // Each name gets a ";" in front, so names a and b give ";a;b". A result from
                // @AttachmentNames that is not an array gives "", as AttachmentCount counts it 0.
                object o = Connection.GetobjectBy("@AttachmentNames", theDominoMessage);
                object[] attachmentNames = o as object[];
                if (attachmentNames != null)
                {
                    foreach (object one in attachmentNames)
                    {
                        value += ";" + one;
                    }
                }
                return value;
            }
        }

        public override int Size
        {
            get
            {
                return theDominoMessage.Size;
            }
        }

        public override bool UnRead
        {
            get
            {
                return false;
            }
        }
        public override string MessageClass
        {
            get
            {
                return GetStringBy(theDominoMessage, "Form");
            }
        }
        public override int Importance
        {
            get
            {
                int v;
                // TryParse leaves v at 0 when the item is missing or is not a number.
                Int32.TryParse(GetStringBy(theDominoMessage, "Importance"), out v);
                return v;
            }
        }

        public override int Sensitivity
        {
            get
            {
                return 0;
            }
        }

        public override string ConversationIndex
        {
            get
            {
                return "";
            }
        }
        public override string ConversationTopic
        {
            get
            {
                return "";
            }
        }
        public override string Categories
        {
            get
            {
                return "";
            }
        }
        public override bool ReadReceiptRequested
        {
            get
            {
                return false;
            }
        }

        public override bool DeliveryReceiptRequested
        {
            get
            {
                return false;
            }
        }

        #region Overrides

        /// <summary>
        /// LastAccessed, Created and LastModified come back as COM objects and are cast directly to
        /// DateTime.
        /// </summary>
        public override void Init()
        {
            DocumentType = "Domino.NotesDocument";
            FileTypeID = (int)MessageTypeEnum.NotesDocument;
            TimeAccess = (DateTime)theDominoMessage.LastAccessed;
            TimeCreated = (DateTime)theDominoMessage.Created;
            TimeModified = (DateTime)theDominoMessage.LastModified;
            FileSize = theDominoMessage.Size;
        }
        #endregion

        /// <summary>
        /// Notes item values usually arrive as arrays, so the first element is taken as text. A
        /// plain string is returned as is. A missing item or any other value type yields "".
        /// </summary>
        public static string GetStringBy(Domino.NotesDocument mail, string thePropertyName)
        {
            string v = "";

            if (!mail.HasItem(thePropertyName)) return v;

            object result = mail.GetItemValue(thePropertyName);

            if (result is object[])
            {
                object[] objList = ((object[])result);
                if (objList != null && objList.Length > 0)
                {
                    v = "" + objList[0];
                }
            }
            else if (result is string)
            {
                v = (string)result;
            }

            return v;
        }
        /// <summary>
        /// Follows the same rules as GetStringBy, but only accepts a DateTime value. Anything else
        /// leaves DateTime.MinValue.
        /// </summary>
        public static DateTime GetDateBy(Domino.NotesDocument mail, string thePropertyName)
        {
            DateTime v = DateTime.MinValue;
            if (!mail.HasItem(thePropertyName)) return v;
            object result = mail.GetItemValue(thePropertyName);
            if (result is object[])
            {
                object[] objList = ((object[])result);
                if (objList != null && objList.Length > 0 && objList[0] is DateTime) v = (DateTime)objList[0];
            }
            else if (result is DateTime)
            {
                v = (DateTime)result;
            }

            return v;
        }

        /// <summary>
        /// Builds a unique name in the container cache from a new GUID, a space and the original
        /// extension, so "report.pdf" gives "&lt;guid&gt; .pdf". If Path.GetExtension throws, for
        /// example on invalid path characters, the name is built without an extension.
        /// </summary>
        public string GetCachedAttachmentFileName(string theName)
        {
            try
            {
                return ContainerCache.Path + "\\" + System.Guid.NewGuid().ToString() + " " + System.IO.Path.GetExtension(theName);
            }
            catch (Exception e)
            {
                Log.Add(e);
                return ContainerCache.Path + "\\" + System.Guid.NewGuid().ToString();
            }

        }
        /// <summary>
        /// Lazily extracts each qualifying attachment to a cache file and yields the message
        /// created from it. Its logical path is this message's path plus "\" and the attachment
        /// name.
        /// </summary>
        public override IEnumerator<MessageBase> GetEnumerator()
        {
            object obj = Connection.GetobjectBy("@AttachmentNames", theDominoMessage);

            // A result that is not an array has no attachments to yield, as AttachmentCount
            // counts it 0.
            object[] attachmentNames = obj as object[];
            if (attachmentNames == null) yield break;

            foreach (object one in attachmentNames)
            {
                if (one == null) continue;
                Domino.NotesEmbeddedObject attach = theDominoMessage.GetAttachment(one.ToString());

                if (attach == null) continue;
                if (string.IsNullOrEmpty(attach.Source)) continue;
                // Uses the same filter as AttachmentCount: an entry with no Source or a type code
                // other than 1454 is skipped.
                if (attach.type != Domino.EMBED_TYPE.EMBED_ATTACHMENT) continue;

                string tempFileName = GetCachedAttachmentFileName(attach.Name);
                try
                {
                    // A failed extraction is reported through AfterFoundOneError, and enumeration
                    // continues with the next attachment.
                    attach.ExtractFile(tempFileName);
                }
                catch (Exception e)
                {
                    AfterFoundOneError(String.Format("Can not save attachment: {0}, error happenned: {1}", attach.Name, e.Message));
                    continue;
                }
                MessageBase m = MessageBase.Create(tempFileName, this.LogicalPath + @"\" + attach.Name);
                yield return m;
            }
        }
    }

}
