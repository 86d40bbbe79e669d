/*
 * Stores addresses in an Access database through OleDb on the shared Connection.CurrentInstance.
 * One insert records an address found in a message, another adds an address to a group's list, and
 * a delete removes an address from one group. Values go in as parameters, and failures are logged
 * with the SQL text, not rethrown.
 */
using System;
using SydeNo.Messages;
using SydeNo.Mailing;
using SydeNo.Database;

namespace SydeNo.Database.Access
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
        public override void Save(SydeNo.Messages.EmailAddress anEmailRefer)
        {
            try
            {
                System.Data.OleDb.OleDbCommand thisCommand = new System.Data.OleDb.OleDbCommand(SQLSave, Connection.CurrentInstance);
                // OleDb binds parameters by position, not by name, so these Add calls must stay in
                // the same order as the placeholders in SQLSave.
                thisCommand.Parameters.Add("@MESSAGEID", System.Data.OleDb.OleDbType.Integer).Value = anEmailRefer.MessageID;
                thisCommand.Parameters.Add("@EMAIL", System.Data.OleDb.OleDbType.VarWChar).Value = anEmailRefer.Address;
                thisCommand.Parameters.Add("@LOCATION", System.Data.OleDb.OleDbType.VarWChar).Value = anEmailRefer.Location;
                // TYPE is always written as "@"; the Type field of the passed object is not used.
                thisCommand.Parameters.Add("@TYPE", System.Data.OleDb.OleDbType.VarWChar).Value = "@";

                thisCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Log.Add(SQLSave, ex);
            }
        }

        public override void Save(SydeNo.Mailing.EmailAddress anAddress)
        {
            string cmdSQL = "Insert into EmailList ([GROUPID],[ADDRESS],[TIMEFOUND]) values (@GROUPID,@ADDRESS,@TIMEFOUND)";
            try
            {
                System.Data.OleDb.OleDbCommand thisCommand = new System.Data.OleDb.OleDbCommand(cmdSQL, Connection.CurrentInstance);
                // The group comes from the address's CurrentGroup, and TIMEFOUND is bound as a
                // date.
                thisCommand.Parameters.Add("@GROUPID", System.Data.OleDb.OleDbType.Integer).Value = anAddress.CurrentGroup.ID;
                thisCommand.Parameters.Add("@ADDRESS", System.Data.OleDb.OleDbType.VarWChar).Value = anAddress.Address;
                thisCommand.Parameters.Add("@TIMEFOUND", System.Data.OleDb.OleDbType.Date).Value = anAddress.TimeFound;
                thisCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Log.Add(cmdSQL, ex);
            }
        }

        public override void Delete(string theEmailAddress, long theGroupID)
        {
            // The group ID is a long, so its digits are appended without quoting; the address goes
            // in as a parameter.
            string cmdSQL = "DELETE FROM EMAILLIST WHERE ADDRESS=@ADDRESS AND GROUPID = " + theGroupID.ToString();
            try
            {
                System.Data.OleDb.OleDbCommand thisCommand = new System.Data.OleDb.OleDbCommand(cmdSQL, Connection.CurrentInstance);
                thisCommand.Parameters.Add("@ADDRESS", System.Data.OleDb.OleDbType.VarWChar).Value = theEmailAddress;
                thisCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Log.Add(cmdSQL, ex);
            }
        }
    }
}
