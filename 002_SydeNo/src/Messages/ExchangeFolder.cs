/*
 * Wraps one Redemption folder of a mail store as a crawlable item. Enumerating it yields an RDO
 * item for every mail, then a nested ExchangeFolder for every subfolder. Each child's source path
 * is this one extended by the mail's EntryID or the folder's name, so walking the enumeration
 * descends the whole folder tree. Children inherit LogicalPath unchanged, and the hash is derived
 * from the source path alone.
 */
using System.Collections.Generic;

namespace SydeNo.Messages
{
    public class ExchangeFolder : MessageBase
    {
        // ReSharper disable once SuggestBaseTypeForParameter
        public ExchangeFolder(object currentFolder, string theSourcePath, string theLogicalPath)
        {
            OriginalObject = currentFolder;
            SourcePath = theSourcePath;
            LogicalPath = theLogicalPath;
            _HashCode = Common.Security.Hash.String(theSourcePath);
        }

        public override string Name
        {
            get
            {
                return ((Redemption.RDOFolder)OriginalObject).Name;
            }
        }

        /// <summary>
        /// Unlike the base Save, there is no Error branch and no hash lookup. A folder is always
        /// marked Finished and is either inserted or has its metadata rewritten.
        /// </summary>
        public override void Save()
        {
            TimeLastCheck = System.DateTime.Now;
            if (ID == 0)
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
            var theDomainfolder = (Redemption.RDOFolder)OriginalObject;
            foreach (Redemption.RDOMail mail in theDomainfolder.Items)
            {
                yield return new RDO(mail,SourcePath + "/" +  mail.EntryID, LogicalPath);
            }

            foreach (Redemption.RDOFolder f in theDomainfolder.Folders)
            {
                yield return new ExchangeFolder(f,SourcePath + "/"+ f.Name, LogicalPath);
            }
        }

    }

}
