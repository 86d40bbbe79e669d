/*
 * Database lookups over MESSAGE. It checks whether a hash already exists within a category, and
 * lists the IDs of messages with one stored type code.
 */
using System;
using System.Data;
using SydeNo.Messages;

namespace SydeNo.Database
{
    public class Filter
    {
        public static bool Found(string theHashcode, long theCategory)
        {
            // An empty hash never matches. Otherwise, any message with this hash that is linked to
            // the category through MESSAGERELATION counts as found.
            if (theHashcode == "") return false;
            string cmdString = @"
SELECT ID FROM MESSAGE 
WHERE HASH='" + (theHashcode ?? "").Replace("'", "''") + "' AND ID IN (SELECT MESSAGEID AS ID FROM MESSAGERELATION WHERE CATEGORYID="+theCategory.ToString()+")";
            object value = ConnectionBase.Instance.ExecuteScalar(cmdString);

            if (value == null) return false;
            return true;
        }

        public static DataSet RDOList()
        {
            string cmdString = "SELECT ID FROM MESSAGE WHERE [TYPE]=148";
            return ConnectionBase.Instance.Query(cmdString);
        }

    }
}
