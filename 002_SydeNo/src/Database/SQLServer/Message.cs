/*
 * SQL Server implementation of the database hooks, using parameterized commands on
 * Connection.CurrentInstance. SaveMessage inserts the MESSAGE row and reads the new identity back
 * into the item's ID. SaveMail, SaveFile, SaveFolder and SaveWebPage then use that ID as MESSAGEID
 * for their type-specific rows. UpdateStatusAndHash later rewrites the status columns by that same
 * ID. Every method catches its own exceptions and passes them with the SQL text to Log.Add, so one
 * failed write leaves earlier rows in place and returns normally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SydeNo.Messages;

namespace SydeNo.Database.SQLServer
{
    public class Message : SydeNo.Database.Message
    {
        public override void SaveMessage(MessageBase oneItem) //override SaveMessage
        {
            // The trailing SELECT in the same batch returns the identity just generated, which
            // ExecuteScalar picks up as its single value.
            string strSQL = @"
Insert into MESSAGE ( [TYPE], [LOGICALPATH],[HASH],[STATUS],[LASTACCESSTIME] ) values  ( @TYPE , @LOGICALPATH, @HASH, @STATUS,@LASTACCESSTIME )
SELECT @@IDENTITY
";
            try
            {
                var theCommand = new SqlCommand(strSQL, Connection.CurrentInstance);

                theCommand.Parameters.Add("@TYPE", SqlDbType.Int).Value = oneItem.FileTypeID;
                theCommand.Parameters.Add("@LOGICALPATH", SqlDbType.NVarChar).Value = oneItem.LogicalPath;
                theCommand.Parameters.Add("@HASH", SqlDbType.VarChar).Value = oneItem.HashCode;
                theCommand.Parameters.Add("@STATUS", SqlDbType.VarChar).Value = oneItem.Status;
                // Dates pass through Connection.TransferMaxAndMinDate before they are bound, here
                // and in the file, folder and status writes.
                theCommand.Parameters.Add("@LASTACCESSTIME", SqlDbType.DateTime).Value = Connection.TransferMaxAndMinDate(oneItem.TimeLastCheck);

                object theResult = theCommand.ExecuteScalar();
                // If the insert fails, the exception is caught before this assignment, so the item
                // keeps its previous ID.
                oneItem.ID = long.Parse(theResult.ToString());

            }
            catch (Exception e)
            {
                Log.Add(strSQL, e);
            }
        }

        public override long Exists(string theLogicalPath)
        {
            string strSQL = "SELECT ID FROM MESSAGE WHERE LOGICALPATH=@theLogicalPath";
            try
            {
                SqlCommand theCommand = new SqlCommand(strSQL, Connection.CurrentInstance);
                theCommand.Parameters.Add("@theLogicalPath", SqlDbType.NVarChar).Value = theLogicalPath;

                // ExecuteScalar gives the first matching row's ID. The method returns 0 when no
                // row has that logical path or the query fails, and callers treat any positive
                // value as present.
                object theResult = theCommand.ExecuteScalar();

                if (theResult == null) return 0;
                return long.Parse(theResult.ToString());

            }
            catch (Exception e)
            {
                Log.Add(strSQL, e);
            }
            return 0;
        }

        public override void SaveMail(EMAIL item)
        {
            try
            {
                SqlCommand theCommand = new SqlCommand(SaveSQL, Connection.CurrentInstance);
                theCommand.Parameters.Add("@MESSAGEID", SqlDbType.BigInt).Value = item.ID;
                // A null EntryID is stored as an empty string.
                theCommand.Parameters.Add("@ENTRYID", SqlDbType.NVarChar).Value = item.EntryID == null ? "" : item.EntryID;
                theCommand.Parameters.Add("@SUBJECT", SqlDbType.NVarChar).Value = item.Subject;
                theCommand.Parameters.Add("@BODY", SqlDbType.NVarChar).Value = item.Body;
                theCommand.Parameters.Add("@FROM", SqlDbType.NVarChar).Value = item.FROM;
                theCommand.Parameters.Add("@TO", SqlDbType.NVarChar).Value = item.TO;
                theCommand.Parameters.Add("@CC", SqlDbType.NVarChar).Value = item.CC;
                theCommand.Parameters.Add("@BCC", SqlDbType.NVarChar).Value = item.BCC;
                theCommand.Parameters.Add("@MESSAGECLASS", SqlDbType.NVarChar).Value = item.MessageClass;
                theCommand.Parameters.Add("@CATEGORIES", SqlDbType.NVarChar).Value = item.Categories;
                // A mail item carries no contacts, so CONTACTS stays empty.
                theCommand.Parameters.Add("@CONTACTS", SqlDbType.NVarChar).Value = "";

                // The four mail dates are bound directly without TransferMaxAndMinDate, so they
                // must already fit the SQL Server datetime range.
                theCommand.Parameters.Add("@TIMECREATED", SqlDbType.DateTime).Value = item.TimeCreated;
                theCommand.Parameters.Add("@TIMELASTMODIFIED", SqlDbType.DateTime).Value = item.TimeModified;
                theCommand.Parameters.Add("@TIMESENT", SqlDbType.DateTime).Value = item.TimeSent;
                theCommand.Parameters.Add("@TIMERECEIVED", SqlDbType.DateTime).Value = item.TimeReceived;

                theCommand.Parameters.Add("@UNREAD", SqlDbType.Bit).Value = (item.UnRead == true) ? 1 : 0;
                theCommand.Parameters.Add("@SENT", SqlDbType.Bit).Value = (item.Sent == true) ? 1 : 0;
                theCommand.Parameters.Add("@SENSITIVITY", SqlDbType.Int).Value = item.Sensitivity;
                theCommand.Parameters.Add("@IMPORTANCE", SqlDbType.Int).Value = item.Importance;
                theCommand.Parameters.Add("@SIZE", SqlDbType.Int).Value = item.Size;

                object theResult = theCommand.ExecuteScalar();
                // The new EMAIL row's identity is stored in this object's own ID field, and
                // item.ID is left unchanged.
                ID = long.Parse(theResult.ToString());
            }
            catch (System.Exception e)
            {
                Log.Add(SaveSQL, e);
            }
        }

        /// <summary>
        /// Inserts one FILE row keyed by the item's ID, holding its three file times and its size.
        /// </summary>
        public override void SaveFile(MessageBase oneItem)
        {
            string strSQL = "";
            try
            {
                strSQL = @"
Insert into [FILE]
( [MESSAGEID],[TIMECREATED],[TIMELASTMODIFIED],[TIMEACCESS],[SIZE] ) 
values 
( @MESSAGEID,@TIMECREATED,@TIMELASTMODIFIED,@TIMEACCESS,@SIZE )";
                SqlCommand theCommand = new SqlCommand(strSQL, Connection.CurrentInstance);

                theCommand.Parameters.Add("@MESSAGEID", SqlDbType.BigInt).Value = oneItem.ID;
                theCommand.Parameters.Add("@TIMECREATED", SqlDbType.DateTime).Value = Connection.TransferMaxAndMinDate(oneItem.TimeCreated);
                theCommand.Parameters.Add("@TIMELASTMODIFIED", SqlDbType.DateTime).Value = Connection.TransferMaxAndMinDate(oneItem.TimeModified);
                theCommand.Parameters.Add("@TIMEACCESS", SqlDbType.DateTime).Value = Connection.TransferMaxAndMinDate(oneItem.TimeAccess);
                theCommand.Parameters.Add("@SIZE", SqlDbType.BigInt).Value = oneItem.FileSize;

                // Runs as a plain insert with no identity read, because the FILE row is keyed by
                // MESSAGEID.
                theCommand.ExecuteNonQuery();

            }
            catch (System.Exception e)
            {
                Log.Add(strSQL, e);
            }
        }
        
        public override void SaveFolder(MessageBase oneItem)
        {
            string strSQL = "";
            try
            {
                strSQL = @"
Insert into [FOLDER] ( [MESSAGEID],[TIMECREATED] ) values  ( @MESSAGEID,@TIMECREATED)";

                SqlCommand theCommand = new SqlCommand(strSQL, Connection.CurrentInstance);

                theCommand.Parameters.Add("@MESSAGEID", SqlDbType.BigInt).Value = oneItem.ID;
                theCommand.Parameters.Add("@TIMECREATED", SqlDbType.DateTime).Value = Connection.TransferMaxAndMinDate(oneItem.TimeCreated);
                theCommand.Parameters.Add("@SIZE", SqlDbType.BigInt).Value = oneItem.FileSize;

                // The FOLDER row records only the item's ID and creation time.
                theCommand.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                Log.Add(strSQL, e);
            }
        }

        public override void SaveWebPage(MessageBase oneItem)
        {
            string strSQL = "Insert into [WEBPAGE] ( [MESSAGEID],[URL] ) values  ( @MESSAGEID,@URL)";
            try
            {
                SqlCommand theCommand = new SqlCommand(strSQL, Connection.CurrentInstance);
                theCommand.Parameters.Add("@MESSAGEID", SqlDbType.BigInt).Value = oneItem.ID;
                // A web page's SourcePath is stored as its URL, bound as NVarChar so non-ASCII
                // characters are kept.
                theCommand.Parameters.Add("@URL", SqlDbType.NVarChar).Value = oneItem.SourcePath;

                theCommand.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                Log.Add(strSQL, e);
            }
        }


        public override void UpdateStatusAndHash(MessageBase oneItem)
        {
            // Overwrites STATUS, HASH and LASTACCESSTIME by ID, so it must follow SaveMessage or
            // Found, which set that ID.
            string strSQL = "UPDATE MESSAGE SET STATUS=@STATUS, LASTACCESSTIME=@LASTACCESSTIME, HASH=@HASH WHERE ID=@ID";

            try
            {
                var theCommand = new SqlCommand(strSQL, Connection.CurrentInstance);

                theCommand.Parameters.Add("@ID", SqlDbType.BigInt).Value = oneItem.ID;
                theCommand.Parameters.Add("@STATUS", SqlDbType.VarChar).Value = oneItem.Status;
                theCommand.Parameters.Add("@HASH", SqlDbType.VarChar).Value = oneItem.HashCode;
                theCommand.Parameters.Add("@LASTACCESSTIME", SqlDbType.DateTime).Value = Connection.TransferMaxAndMinDate(oneItem.TimeLastCheck);

                theCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Log.Add(strSQL,e);
            }
        }

        /// <summary>
        /// Batch used by SaveMail: it inserts one EMAIL row and returns the new identity. Each
        /// column is filled from the parameter of the same name.
        /// </summary>
        private string SaveSQL = @"Insert into EMAIL 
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
)
SELECT @@IDENTITY
";
    }
}
