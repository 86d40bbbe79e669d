/*
 * Reads and writes stored web login entries in the WEBPAGELOGIN table through
 * ConnectionBase.Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SydeNo.Messages.Web;

namespace SydeNo.Database
{
    public class Login
    {
        /// <summary>
        /// Builds one Login per row, filling only URL from column 1 and PostString from column 2. A
        /// null DataSet or one with no tables gives an empty list. ID, user name and password are
        /// read by the query but not copied into the objects.
        /// </summary>
        public static List<SydeNo.Messages.Web.Login> Load()
        {
            string SQL = "SELECT  [ID], [LOGINURL],[CONNECTIONSTRING], [USERNAME], [USERPASSWORD] FROM [WEBPAGELOGIN]";
            DataSet ds = ConnectionBase.Instance.Query(SQL);

            List<SydeNo.Messages.Web.Login> Result = new List<SydeNo.Messages.Web.Login>();

            if (ds == null)
                return Result;
            else if (ds.Tables.Count == 0)
                return Result;
            else
            {
                for (int I = 0; I < ds.Tables[0].Rows.Count; I++)
                {
                    SydeNo.Messages.Web.Login itm = new SydeNo.Messages.Web.Login();
                    // The direct string cast throws if the column holds a database null.
                    itm.URL = (string)ds.Tables[0].Rows[I][1];
                    itm.PostString = (string)ds.Tables[0].Rows[I][2];
                    Result.Add(itm);

                }
                return Result;
            }
        }
        /// <summary>
        /// Inserts a login's URL and post string. The values are put into the SQL text directly,
        /// with null turned into an empty string and each single quote doubled, so O'Brien is
        /// written as 'O''Brien'.
        /// </summary>
        public static void Save(SydeNo.Messages.Web.Login theLogin)
        {
            string SQL = string.Format("Insert into [WEBPAGELOGIN] ( [LOGINURL],[CONNECTIONSTRING] ) values  ('{0}','{1}')", (theLogin.URL ?? "").Replace("'", "''"), (theLogin.PostString ?? "").Replace("'", "''"));
            ConnectionBase.Instance.Execute(SQL);
        }
     
    }
}
