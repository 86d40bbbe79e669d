/*
 * Data-access base for crawled items, with a factory that returns the Access or SQL Server
 * subclass according to the configured database type. Save writes the MESSAGE row, then the
 * type-specific rows, then the parent relation. The virtual hooks throw here and are supplied by
 * the subclasses. The static helpers GetBy, GetEmailBy and Found read through the shared
 * ConnectionBase instance instead.
 */
using System;
using System.Data;
using SydeNo.Database.Access;
using SydeNo.Database.SQLServer;
using SydeNo.Messages;
using SydeNo.Messages.Lotus;

namespace SydeNo.Database
{
    public class Message
    {
        public long ID = 0;

        internal Message()
        {
        }

        public static Message Create()
        {
            if (ConnectionBase.SettingCurrentDatabaseType == DatabaseType.Access)
                return new Access.Message();
            if (ConnectionBase.SettingCurrentDatabaseType == DatabaseType.SQLServer)
                return new SQLServer.Message();

            // When neither type is configured, the base class is returned, and any save through it
            // throws "Not implemented".
            return new Message();
        }

        public void Save(MessageBase oneItem)
        {
            // SaveMessage must run first because it assigns oneItem.ID, which the metadata rows
            // and the relation use as their key.
            SaveMessage(oneItem);
            SaveMeta(oneItem);
            SaveMessagesRelation(oneItem);
        }

        public void SaveMeta(MessageBase oneItem)
        {
            // These tests are not exclusive: an item matching several types gets a row for each,
            // and an item matching none gets no metadata row.
            if (oneItem is EMAIL) SaveMail((EMAIL)oneItem);
            if (oneItem is FileBase) SaveFile(oneItem);
            if (oneItem is PST) SaveFile(oneItem);

            if (oneItem is Messages.Decompressors.ZIP) SaveFile(oneItem);

            if (oneItem is Diretory) SaveFolder(oneItem);

            if (oneItem is WebPage) SaveWebPage(oneItem);
        }

        public void SaveBase(MessageBase oneItem)
        {
            SaveMessage(oneItem);
            SaveMessagesRelation(oneItem);
        }

        public virtual void SaveMessage(MessageBase oneItem)
        {
            throw new Exception("Not implemented");
        }

        public void SaveMessagesRelation(MessageBase oneItem)
        {
            // Runs unconditionally, so an item without a parent gets a relation whose ParentID is
            // 0.
            MessageRelation theRelation = new MessageRelation();
            theRelation.MessageID = oneItem.ID;
            theRelation.ParentID = oneItem.ParentID;
            theRelation.CategoryID = 1;

            theRelation.Save();
        }

        public virtual void SaveMail(EMAIL item)
        {
            throw new Exception("Not implemented");
        }

        public virtual void SaveFile(MessageBase oneItem)
        {
            throw new Exception("Not implemented");
        }

        public virtual void SaveFolder(MessageBase oneItem)
        {
            throw new Exception("Not implemented");
        }

        public virtual void SaveWebPage(MessageBase oneItem)
        {
            throw new Exception("Not implemented");
        }

        public virtual long Exists(string theLogicalPath)
        {
            throw new Exception("Not implemented");
        }

        public static MessageBase GetBy(long id)
        {
            MessageBase oneMessage = new MessageBase();

            try
            {
                var ds = ConnectionBase.Instance.Query("SELECT ID, [TYPE],LOGICALPATH, HASH, STATUS, LASTACCESSTIME FROM MESSAGE WHERE ID=" + id);

                // ID is set before the row is read. If the row is missing or a column is null, the
                // cast throws and the caller gets an object holding only ID and defaults.
                oneMessage.ID = id;
                oneMessage.FileTypeID = (int)ds.Tables[0].Rows[0][1];
                oneMessage.SourcePath = (string)ds.Tables[0].Rows[0][2];
                oneMessage.HashCode = (string)ds.Tables[0].Rows[0][3];
                oneMessage.Status = (string)ds.Tables[0].Rows[0][4];
                oneMessage.TimeLastCheck = (DateTime)ds.Tables[0].Rows[0][5];
                return oneMessage;
            }
            catch (Exception e)
            {
                Log.Add(e, "Can not load message from database:" + id);
                return oneMessage;
            }
        }

        public static RDO GetEmailBy(long id)
        {
            RDO item = new RDO();
            try
            {
                string sql = @"
SELECT ID,
    ENTRYID, 
    SUBJECT,
    BODY,
	[FROM] ,[TO],	[CC],	[BCC],
	[MESSAGECLASS],	
    [CATEGORIES],
	[CONTACTS],
	[TIMECREATED],[TIMELASTMODIFIED],[TIMERECEIVED],[TIMESENT],	
	[UNREAD],
    [SENT],
	[SENSITIVITY],
	[IMPORTANCE],
	[SIZE]

FROM EMAIL WHERE MESSAGEID=" + id;

                DataSet ds = ConnectionBase.Instance.Query(sql);

                // Only ID, subject, body and the To field are copied from the selected columns;
                // the rest stay at the RDO defaults.
                item.ID = id;
                item.Subject = (string)ds.Tables[0].Rows[0][2];
                item.Body = (string)ds.Tables[0].Rows[0][3];
                item.TO = (string)ds.Tables[0].Rows[0][5];

            }
            catch (Exception e)
            {
                Log.Add(e, "Can not load message from database:" + id);
            }

            return item;
        }

        public virtual void UpdateStatusAndHash(MessageBase one)
        {
            throw new Exception("Not implemented");
        }
        
        public static bool Found(MessageBase one)
        {
            // An empty hash never counts as a duplicate, so such items always go on to be saved.
            if (one.HashCode == "")
                return false;

            // Rows still Waiting or Running are ignored. Single quotes are doubled so the hash can
            // be embedded as a SQL literal.
            string sql = @"
SELECT ID FROM MESSAGE 
WHERE STATUS<>'Waiting' AND STATUS<>'Running' AND HASH='" + (one.HashCode ?? "").Replace("'", "''") + "' ";

            object o = ConnectionBase.Instance.ExecuteScalar(sql);

            if (o == null)
                return false;
            // On a match the caller's ID is overwritten with the existing row's ID, and Save's
            // status update then targets that row.
            one.ID = long.Parse(o.ToString());

            return true;
        }

       
    }
}
