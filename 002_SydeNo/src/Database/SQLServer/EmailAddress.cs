/*
 * A SQL Server store for e-mail addresses. SQLSave records an address found in a message with its
 * MESSAGEID, location and a fixed TYPE of "@". SQLEmailListwithLocation lists each distinct
 * address with the logical path of its message by joining EMAILADDRESS.MESSAGEID to MESSAGE.ID.
 * Both Save overloads and Delete run parameterized SqlCommands at once, and they log failures
 * instead of letting them propagate.
 */
using System;
using Common.License;
using System.Security.AccessControl;
using System.Security.Principal;
using SydeNo.Database.SQLServer;
using SydeNo.Database;

namespace SydeNo.Database.SQLServer
{
    public class EmailAddress : SydeNo.Database.EmailAddress
    {
        internal override string SQLSave
        {
            get
            {
                return "Insert into EmailAddress ([MESSAGEID],[EMAIL],[LOCATION],[TYPE]) values (@MESSAGEID,@EMAIL,@LOCATION,@TYPE)";
            }
        }
        internal override string SQLEmailListwithLocation
        {
            get
            {
                // DISTINCT folds repeated address and path pairs. An address seen twice in one
                // message appears once, but the same address in two messages gives two rows.
                return
@"SELECT DISTINCT EMAIL AS [E-mail Address], LOGICALPATH AS LOCATION FROM (select EMAIL, LOGICALPATH from emailaddress INNER JOIN MESSAGE ON MESSAGE.ID= EMAILADDRESS.MESSAGEID) as LISTWITHLOCATION";
            }
        }

        /// <summary>
        /// Stores a mailing-list address under its group in EMAILLIST, together with the time it
        /// was found. A null CurrentGroup raises an exception that is only logged.
        /// </summary>
        public override void Save(SydeNo.Mailing.EmailAddress anAddress)
        {
            string cmdString = "Insert into EmailList ([GROUPID],[ADDRESS],[TIMEFOUND]) values (@GROUPID,@ADDRESS,@TIMEFOUND)";
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(cmdString, SQLServer.Connection.CurrentInstance);
                command.Parameters.Add("@GROUPID", System.Data.SqlDbType.BigInt).Value = anAddress.CurrentGroup.ID;
                command.Parameters.Add("@ADDRESS", System.Data.SqlDbType.NVarChar).Value = anAddress.Address;
                command.Parameters.Add("@TIMEFOUND", System.Data.SqlDbType.DateTime).Value = anAddress.TimeFound;
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Log.Add(cmdString, e);
            }
        }
        /// <summary>
        /// Records an address found inside a scanned message. The listing query matches MessageID
        /// against MESSAGE.ID to find its location.
        /// </summary>
        public override void Save(SydeNo.Messages.EmailAddress anAddress)
        {
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(SQLSave, Connection.CurrentInstance);
                command.Parameters.Add("@MESSAGEID", System.Data.SqlDbType.BigInt).Value = anAddress.MessageID;
                command.Parameters.Add("@EMAIL", System.Data.SqlDbType.NVarChar).Value = anAddress.Address;
                command.Parameters.Add("@LOCATION", System.Data.SqlDbType.NVarChar).Value = anAddress.Location;
                command.Parameters.Add("@TYPE", System.Data.SqlDbType.NVarChar).Value = "@";
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Log.Add(SQLSave, e);
            }
        }

        /// <summary>
        /// Removes the address from one group only, so the same address stays in any other group.
        /// </summary>
        public override void Delete(string theEmailAddress, long theGroupID)
        {
            string cmdString = @"
DELETE FROM EMAILLIST WHERE ADDRESS=@ADDRESS AND GROUPID = @GROUPID
";
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(cmdString, Connection.CurrentInstance);
                command.Parameters.Add("@GROUPID", System.Data.SqlDbType.BigInt).Value = theGroupID;
                command.Parameters.Add("@ADDRESS", System.Data.SqlDbType.NVarChar).Value = theEmailAddress;
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Log.Add(cmdString, e);
            }
        }
    }

}
