/*
 * Writes collected items into the local database through OleDb and fills in the row IDs that later
 * inserts depend on. SaveMessage inserts the shared MESSAGE row first and copies its new ID into
 * the item. SaveMail, SaveFile, SaveFolder and SaveWebPage then add a detail row keyed by that ID,
 * so they must run after SaveMessage on the same item. UpdateStatusAndHash later rewrites the
 * status, check time and hash of an existing row. Every method logs a failure together with its
 * SQL text and returns normally, so callers never see an exception from here.
 */
using System;
using System.Data.OleDb;

using SydeNo.Messages;

namespace SydeNo.Database.Access
{
    /// <summary>
    /// Access-specific implementation of SydeNo.Database.Message. Every command runs on
    /// Connection.CurrentInstance.
    /// </summary>
    public class Message:SydeNo.Database.Message
    {
        /// <summary>
        /// Inserts the common MESSAGE row and then sets oneItem.ID to the newest ID in the table.
        /// If either statement fails, the error is logged and oneItem.ID keeps whatever value it
        /// had before.
        /// </summary>
        public override void SaveMessage(MessageBase oneItem)
        {
            string SQL = "Insert into MESSAGE ( [TYPE], [LOGICALPATH],[HASH],[STATUS],[LASTACCESSTIME] ) values  ( @TYPE , @LOGICALPATH, @HASH, @STATUS,@LASTACCESSTIME )";
            try
            {

                OleDbCommand Command = new OleDbCommand(SQL, Connection.CurrentInstance);
                // OleDb binds parameters by position, not by name, so the Add calls must follow
                // the order of the placeholders in the SQL text.
                Command.Parameters.Add("@TYPE", OleDbType.Integer).Value = oneItem.FileTypeID;
                Command.Parameters.Add("@LOGICALPATH", OleDbType.VarWChar).Value = oneItem.LogicalPath;
                Command.Parameters.Add("@HASH", OleDbType.VarWChar).Value = oneItem.HashCode;
                Command.Parameters.Add("@STATUS", OleDbType.VarWChar).Value = oneItem.Status;
                Command.Parameters.Add("@LASTACCESSTIME", OleDbType.Date).Value = oneItem.TimeLastCheck;
                Command.ExecuteNonQuery();
                // The new ID is taken as the largest ID in MESSAGE, so this assumes the row just
                // inserted has the highest ID.
                SQL = "SELECT MAX(ID) FROM MESSAGE";
                Command = new OleDbCommand(SQL, Connection.CurrentInstance);
                object RS = Command.ExecuteScalar();
                oneItem.ID = long.Parse(RS.ToString());
            }
            catch (Exception Exx)
            {
                // SQL holds the text of whichever statement was last assigned, so the log shows
                // the SELECT if the failure came after the insert.
                Log.Add(SQL, Exx);
            }
        }
        /// <summary>
        /// Looks up a MESSAGE row by exact logical path and returns its ID. It returns 0 both when
        /// no row matches and when the query throws, so 0 means "not found" to callers.
        /// </summary>
        public override long Exists(string theLogicalPath)
        {
            string SQL = "SELECT ID FROM MESSAGE WHERE LOGICALPATH=@theLogicalPath";
            try
            {
                OleDbCommand Command = new OleDbCommand(SQL, Connection.CurrentInstance);
                Command.Parameters.Add("@theLogicalPath", OleDbType.VarWChar).Value = theLogicalPath;
                object RS = Command.ExecuteScalar();
                // ExecuteScalar gives null when no row matches, and that case falls through to the
                // 0 return.
                if (RS != null)
                    return long.Parse(RS.ToString());
            }
            catch (Exception Exx)
            {
                Log.Add(SQL, Exx);
            }
            return 0;
        }

        /// <summary>
        /// Adds the EMAIL detail row for a mail whose MESSAGE row already exists. item.ID becomes
        /// the MESSAGEID link, so SaveMessage must have set it first.
        /// </summary>
        public override void SaveMail(EMAIL item)
        {
            string SQL = @"Insert into EMAIL 
(
    MESSAGEID,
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
) 
values 
(
    @MESSAGEID,
    @ENTRYID, 
    @SUBJECT,
    @BODY,
	@FROM ,@TO,	@CC,@BCC,
	@MESSAGECLASS,	
    @CATEGORIES,
	@CONTACTS,
	@TIMECREATED,@TIMELASTMODIFIED,	@TIMERECEIVED,@TIMESENT,
	@UNREAD,
    @SENT,
	@SENSITIVITY,
	@IMPORTANCE,
	@SIZE
)";
            try
            {
                OleDbCommand Command = new OleDbCommand(SQL, Connection.CurrentInstance);
                // Twenty placeholders would be too many to match by eye; the Add calls here follow
                // the column list one to one, and that order has to be kept.
                Command.Parameters.Add("@MESSAGEID", OleDbType.BigInt).Value = item.ID;
                Command.Parameters.Add("@ENTRYID", OleDbType.VarWChar).Value = item.EntryID;
                Command.Parameters.Add("@SUBJECT", OleDbType.VarWChar).Value = item.Subject;
                Command.Parameters.Add("@BODY", OleDbType.VarWChar).Value = item.Body;
                Command.Parameters.Add("@FROM", OleDbType.VarWChar).Value = item.FROM;
                Command.Parameters.Add("@TO", OleDbType.VarWChar).Value = item.TO;
                Command.Parameters.Add("@CC", OleDbType.VarWChar).Value = item.CC;
                Command.Parameters.Add("@BCC", OleDbType.VarWChar).Value = item.BCC;
                Command.Parameters.Add("@MESSAGECLASS", OleDbType.VarWChar).Value = item.MessageClass;
                Command.Parameters.Add("@CATEGORIES", OleDbType.VarWChar).Value = item.Categories;
                // A mail item carries no contacts, so CONTACTS stays empty.
                Command.Parameters.Add("@CONTACTS", OleDbType.VarWChar).Value = "";
                Command.Parameters.Add("@TIMECREATED", OleDbType.Date).Value = item.TimeCreated;
                Command.Parameters.Add("@TIMELASTMODIFIED", OleDbType.Date).Value = item.TimeModified;
                Command.Parameters.Add("@TIMERECEIVED", OleDbType.Date).Value = item.TimeReceived;
                Command.Parameters.Add("@TIMESENT", OleDbType.Date).Value = item.TimeSent;
                Command.Parameters.Add("@UNREAD", OleDbType.Boolean).Value = item.UnRead;
                Command.Parameters.Add("@SENT", OleDbType.Boolean).Value = item.Sent;
                Command.Parameters.Add("@SENSITIVITY", OleDbType.Integer).Value = item.Sensitivity;
                Command.Parameters.Add("@IMPORTANCE", OleDbType.Integer).Value = item.Importance;
                Command.Parameters.Add("@SIZE", OleDbType.BigInt).Value = item.Size;
                Command.ExecuteNonQuery();
            }
            catch (Exception Exx)
            {
                Log.Add(SQL, Exx);
            }
        }
        /// <summary>
        /// Adds the FILE detail row with file times and FileSize. Like the other detail inserts, it
        /// uses item.ID as MESSAGEID.
        /// </summary>
        public override void SaveFile(MessageBase item)
        {
            string SQL = @"
Insert into [FILE]
( [MESSAGEID],[TIMECREATED],[TIMELASTMODIFIED],[TIMEACCESS],[SIZE] ) 
values 
( @MESSAGEID,@TIMECREATED,@TIMELASTMODIFIED,@TIMEACCESS,@SIZE )";

            try
            {

                OleDbCommand Command = new OleDbCommand(SQL, Connection.CurrentInstance);

                Command.Parameters.Add("@MESSAGEID", OleDbType.BigInt).Value = item.ID;
                Command.Parameters.Add("@TIMECREATED", OleDbType.Date).Value = item.TimeCreated;
                Command.Parameters.Add("@TIMELASTMODIFIED", OleDbType.Date).Value = item.TimeModified;
                Command.Parameters.Add("@TIMEACCESS", OleDbType.Date).Value = item.TimeAccess;
                Command.Parameters.Add("@SIZE", OleDbType.BigInt).Value = item.FileSize;

                Command.ExecuteNonQuery();
            }
            catch (Exception Exx)
            {
                Log.Add(SQL, Exx);
            }
        }
        /// <summary>
        /// Adds a FOLDER detail row that holds only the link ID and the creation time.
        /// </summary>
        public override void SaveFolder(MessageBase oneItem)
        {
            string SQL = @"Insert into [FOLDER] ( [MESSAGEID],[TIMECREATED] ) values  ( @MESSAGEID,@TIMECREATED)";
            try
            {
                OleDbCommand Command = new OleDbCommand(SQL, Connection.CurrentInstance);
                Command.Parameters.Add("@MESSAGEID", OleDbType.BigInt).Value = oneItem.ID;
                Command.Parameters.Add("@TIMECREATED", OleDbType.Date).Value = oneItem.TimeCreated;
                Command.ExecuteNonQuery();
            }
            catch (Exception Exx)
            {
                Log.Add(SQL, Exx);
            }
        }
        /// <summary>
        /// Adds a WEBPAGE detail row. The URL column is filled from SourcePath.
        /// </summary>
        public override void SaveWebPage(MessageBase oneItem)
        {
            string SQL = @"Insert into [WEBPAGE] ( [MESSAGEID],[URL] ) values  ( @MESSAGEID,@URL)";
            try
            {
                OleDbCommand Command = new OleDbCommand(SQL, Connection.CurrentInstance);
                Command.Parameters.Add("@MESSAGEID", OleDbType.BigInt).Value = oneItem.ID;
                // The parameter is the item's SourcePath; it is not a separate URL field.
                Command.Parameters.Add("@URL", OleDbType.VarWChar).Value = oneItem.SourcePath;
                Command.ExecuteNonQuery();
            }
            catch (Exception Exx)
            {
                Log.Add(SQL, Exx);
            }
        }

        /// <summary>
        /// Rewrites status, last check time and hash of the MESSAGE row whose ID equals oneItem.ID.
        /// If no row has that ID, nothing changes and no error is raised.
        /// </summary>
        public override void UpdateStatusAndHash(MessageBase oneItem)
        {
            string SQL = "UPDATE MESSAGE SET STATUS=@STATUS, LASTACCESSTIME=@LASTACCESSTIME, HASH=@HASH  WHERE ID=@ID";
            try
            {
                OleDbCommand Command = new OleDbCommand(SQL, Connection.CurrentInstance);
                // A null status or hash is stored as an empty string, because a null object cannot
                // be used directly as a parameter value.
                Command.Parameters.Add("@STATUS", OleDbType.VarWChar).Value = (object)oneItem.Status ?? "";
                Command.Parameters.Add("@LASTACCESSTIME", OleDbType.Date).Value = oneItem.TimeLastCheck;
                Command.Parameters.Add("@HASH", OleDbType.VarWChar).Value = (object)oneItem.HashCode ?? "";
                Command.Parameters.Add("@ID", OleDbType.BigInt).Value = oneItem.ID;
                
                Command.ExecuteNonQuery();
            }
            catch (Exception Exx)
            {
                Log.Add(SQL, Exx);
            }
        }
    }
}
