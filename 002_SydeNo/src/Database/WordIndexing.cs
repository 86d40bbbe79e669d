/*
 * Stores and reads e-mail address data through ConnectionBase.Instance, building SQL text in which
 * Escape doubles single quotes. EMailGroup handles named groups in EMAILGROUP and their members in
 * EMAILLIST, and relies on GetIDBy returning 0 to mean "not found". EmailAddress handles the
 * addresses recorded for each message in EMAILADDRESS, joining them to MESSAGE to get locations
 * and times. Its Instance property picks an Access or SQL Server subclass from the configured
 * database type, and that subclass overrides the virtual SQL text and Save/Delete methods. When a
 * query returns no usable result, the methods return null, an empty table, zero or the current
 * time instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace SydeNo.Database
{
    public class EMailGroup
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL string literal; for
        /// example O'Neil becomes O''Neil, and null becomes an empty string.
        /// </summary>
        internal static string Escape(string value)
        {
            if (value == null) return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Looks the name up first, so an existing group is reused: its ID is copied onto the
        /// object and no row is inserted. Otherwise the row is inserted and then read back by name
        /// to get the generated ID.
        /// </summary>
        public virtual void Save(SydeNo.Mailing.Group one)
        {
            long groupId = GetIDBy(one.Name);
            if (groupId != 0)
            {
                one.ID = groupId;
                return;
            }
            string sqlTemplate = "Insert into EMAILGROUP ([NAME]) values (@NAME)";
            string sql = sqlTemplate.Replace("@NAME", "'" + Escape(one.Name) + "'");
            ConnectionBase.Instance.Execute(sql);

            // Reading the row back by name is how the new ID is obtained, and it depends on names
            // being unique, which the lookup above keeps for groups saved through this method.
            one.ID = GetIDBy(one.Name);
        }
        public static void SaveDB(SydeNo.Mailing.Group one)
        {
            EMailGroup dbOne = new EMailGroup();
            dbOne.Save(one);
        }

        /// <summary>
        /// Returns only the NAME column; returns null when the query gives no DataSet or no table.
        /// </summary>
        public static DataTable List()
        {
            string sql = "SELECT [NAME] FROM EMAILGROUP";
            DataSet ds = ConnectionBase.Instance.Query(sql);
            if (ds == null) return null;
            if (ds.Tables.Count == 0) return null;
            return ds.Tables[0];
        }
        /// <summary>
        /// Member rows in EMAILLIST are removed before the group row, using the ID that is looked
        /// up while the group still exists.
        /// </summary>
        public static void Delete(string theGroupName)
        {
            long groupID = GetIDBy(theGroupName);
            string sql = "DELETE FROM EMAILLIST WHERE [GROUPID]=" + groupID.ToString();
            ConnectionBase.Instance.Execute(sql);
            sql = "DELETE FROM EMAILGROUP WHERE [NAME]='" + Escape(theGroupName) + "'";
            ConnectionBase.Instance.Execute(sql);
        }
        public static void Rename(string theGroupName, long id)
        {
            string sql = "UPDATE EMAILGROUP SET [NAME]='" + Escape(theGroupName) + "' WHERE ID=" + id.ToString();
            ConnectionBase.Instance.Execute(sql);
        }
        /// <summary>
        /// Goes through EmailAddress.Instance, so the subclass for the configured database type
        /// performs the delete.
        /// </summary>
        public static void DeleteAddressBy(long theGroupID, string theAddress)
        {
            EmailAddress.Instance.Delete(theAddress, theGroupID);
        }
        /// <summary>
        /// Returns 0 when no row matches or the value is not a number; callers such as Save treat 0
        /// as not found.
        /// </summary>
        public static long GetIDBy(string theGroupName)
        {
            string sql = "SELECT ID FROM EMAILGROUP WHERE [NAME]='" + Escape(theGroupName) + "'";
            object id = ConnectionBase.Instance.ExecuteScalar(sql);
            if (id == null) return 0;
            try
            {
                return long.Parse(id.ToString());
            }
            catch 
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Uses the same rule as GetIDBy, returning 0 when missing, but limited to one group.
        /// </summary>
        public static long GetEmailAddressIDBy(long theGroupID, string theEmailAddress)
        {
            string sql = "SELECT ID FROM EMAILLIST WHERE ADDRESS='" + Escape(theEmailAddress) + "' AND GROUPID=" + theGroupID.ToString();
            object theID = ConnectionBase.Instance.ExecuteScalar(sql);
            if (theID == null) return 0;
            try
            {
                return long.Parse(theID.ToString());
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the members of the named group in TIMEFOUND order; a null DataSet, or one
        /// without tables, ends in the catch and returns null.
        /// </summary>
        public static System.Data.DataTable GetEmailListBy(string theGroupName)
        {
            string sql = @"
SELECT ADDRESS FROM EMAILLIST 
INNER JOIN EMAILGROUP ON EMAILLIST.GROUPID = EMAILGROUP.ID 
WHERE EMAILGROUP.NAME ='" + 
Escape(theGroupName) + "' ORDER BY EMAILLIST.TIMEFOUND";
            DataSet ds = ConnectionBase.Instance.Query(sql);
            try
            {
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Returns the distinct addresses from EMAILADDRESS, with the column titled for display.
        /// </summary>
        public static System.Data.DataTable UniqueList()
        {
            string sql = "SELECT DISTINCT EMAIL AS [E-mail Address] FROM emailaddress";
            DataSet ds = ConnectionBase.Instance.Query(sql);
            try
            {
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns addresses that were found in messages but are not yet members of the group named
        /// Default.
        /// </summary>
        public static System.Data.DataTable UniqueListNotIncludeInDefaultGroup()
        {
            string sql = @"
SELECT DISTINCT EMAIL FROM EMAILADDRESS WHERE EMAIL NOT IN 
(
SELECT ADDRESS FROM EMAILLIST 
INNER JOIN EMAILGROUP ON EMAILLIST.GROUPID = EMAILGROUP.ID 
WHERE EMAILGROUP.NAME ='Default')";
            DataSet ds = ConnectionBase.Instance.Query(sql);
            try
            {
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }
        }
    }

    public class EmailAddress
    {
        internal EmailAddress() { }

        /// <summary>
        /// Builds a new object on every read, choosing the subclass from
        /// ConnectionBase.SettingCurrentDatabaseType; any other database type falls back to this
        /// base class.
        /// </summary>
        public static EmailAddress Instance
        {
            get
            {
                if (ConnectionBase.SettingCurrentDatabaseType == DatabaseType.Access)
                    return new SydeNo.Database.Access.EmailAddress();
                else if (ConnectionBase.SettingCurrentDatabaseType == DatabaseType.SQLServer)
                    return new SydeNo.Database.SQLServer.EmailAddress();
                else
                    return new EmailAddress();
            }
        }

        /// <summary>
        /// The database-specific subclasses override this, together with SQLEmailListwithLocation,
        /// to supply SQL for their engine.
        /// </summary>
        internal virtual string SQLSave { get { return "Insert into EmailAddress ([MESSAGEID],[NAME], [EMAIL],[LOCATION]) values (@MESSAGEID,@NAME, @EMAIL,@LOCATION)"; } }
        internal virtual string SQLEmailListwithLocation { get { return @"SELECT DISTINCT EMAIL AS [E-mail Address], LOGICALPATH AS LOCATION FROM (select EMAIL, LOGICALPATH from emailaddress INNER JOIN MESSAGE ON MESSAGE.ID= EMAILADDRESS.MESSAGEID)"; } }

        public virtual void Save(SydeNo.Messages.EmailAddress oneItem)
        {
            ConnectionBase.Instance.Execute(this.SQLSave);
        }
        public virtual void Save(SydeNo.Mailing.EmailAddress oneItem)
        {
            throw new Exception("Not emplement");
        }
        public virtual void Delete(string theEmailAddress, long theGroupID)
        {
            throw new Exception("Not emplement");
        }

        /// <summary>
        /// Collects the addresses found in the message, stamps each with the message ID and saves
        /// it through Instance, so the subclass Save runs even when this is called on a base
        /// object.
        /// </summary>
        public void Save(SydeNo.Messages.MessageBase one)
        {
            List<SydeNo.Messages.EmailAddress> addresses = SydeNo.Messages.EmailAddress.GetBy(one);
            foreach (SydeNo.Messages.EmailAddress address in addresses)
            {
                address.MessageID = one.ID;
                Instance.Save(address);
            }
        }

        public static System.Data.DataSet UniqueEmailList()
        {
            return ConnectionBase.Instance.Query("SELECT DISTINCT EMAIL AS [E-mail Address] FROM emailaddress");
        }

        public static System.Data.DataSet EmailListwithLocation()
        {
            return ConnectionBase.Instance.Query(EmailAddress.Instance.SQLEmailListwithLocation);
        }

        /// <summary>
        /// Counts distinct addresses through a derived table; any failure, including a null or
        /// empty result, returns 0.
        /// </summary>
        public static int UniqueEmailNumber()
        {
            try
            {
                DataSet cnt = ConnectionBase.Instance.Query("SELECT COUNT(EMAIL) FROM (select DISTINCT EMAIL from emailaddress) AS UELIST");
                return int.Parse(cnt.Tables[0].Rows[0][0].ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// topnumber is joined into the TOP clause; for example, 3 gives select top 3 * over the
        /// distinct list.
        /// </summary>
        public static System.Data.DataSet UniqueEmailList(int topnumber)
        {
            return ConnectionBase.Instance.Query("select top " + topnumber + " * FROM (SELECT DISTINCT EMAIL from emailaddress)");
        }

        /// <summary>
        /// Returns each message path and last access time where the address occurs; on failure it
        /// returns an empty table instead of null.
        /// </summary>
        public static System.Data.DataTable GetRerefrenceBy(string theEmailAddress)
        {
            string sql = @"
SELECT LOGICALPATH AS SOURCE, LASTACCESSTIME FROM MESSAGE 
INNER JOIN EMAILADDRESS ON MESSAGE.ID = EMAILADDRESS.MESSAGEID 
WHERE EMAILADDRESS.EMAIL='" + EMailGroup.Escape(theEmailAddress) + "'";
            DataSet ds = ConnectionBase.Instance.Query(sql);
            try
            {
                return ds.Tables[0];
            }
            catch
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// Sorts in ascending order and takes the first row, so the earliest LASTACCESSTIME is
        /// returned; a null or unparsable result gives DateTime.Now.
        /// </summary>
        public static DateTime GetTimeFoundby(string theAddress)
        {
            string sql = @"
SELECT TOP 1 MESSAGE.LASTACCESSTIME FROM MESSAGE INNER JOIN EMAILADDRESS ON MESSAGE.ID = EMAILADDRESS.MESSAGEID
WHERE EMAILADDRESS.EMAIL='" + EMailGroup.Escape(theAddress) + "' ORDER BY MESSAGE.LASTACCESSTIME;";
            object time = ConnectionBase.Instance.ExecuteScalar(sql);
            try
            {
                return DateTime.Parse(time.ToString());
            }
            catch
            {
                return DateTime.Now;
            }
        }
    }
}
