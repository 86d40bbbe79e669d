/*
 * Manages the MESSAGE scan queue through the shared ConnectionBase instance. It removes waiting or
 * single messages together with their MESSAGERELATION rows, returns interrupted work to waiting,
 * and counts rows by STATUS.
 */
using System;
using System.Collections.Generic;
using SydeNo.Messages;

namespace SydeNo.Database
{
    public class Queue
    {
        /// <summary>
        /// Relation rows go first, while the subquery can still find the waiting IDs; the reverse
        /// order would leave relation rows without their message.
        /// </summary>
        public static void Clear()
        {
            ConnectionBase.Instance.Execute("DELETE FROM MESSAGERELATION WHERE MESSAGEID IN (SELECT ID FROM MESSAGE WHERE STATUS='Waiting')");
            ConnectionBase.Instance.Execute("DELETE FROM MESSAGE WHERE STATUS='Waiting'");
        }
        public static void Delete(string theLogicalPtah)
        {
            // Quotes are doubled and null becomes an empty path. Relation rows go first, as in
            // Clear.
            ConnectionBase.Instance.Execute("DELETE FROM MESSAGERELATION WHERE MESSAGEID IN (SELECT ID FROM MESSAGE WHERE LOGICALPATH='" + (theLogicalPtah ?? "").Replace("'", "''") + "')");
            ConnectionBase.Instance.Execute("DELETE FROM MESSAGE WHERE LOGICALPATH='" + (theLogicalPtah ?? "").Replace("'", "''") + "'");
        }
        public static void Delete(long id)
        {
            ConnectionBase.Instance.Execute("DELETE FROM MESSAGERELATION WHERE MESSAGEID=" + id.ToString());
            ConnectionBase.Instance.Execute("DELETE FROM MESSAGE WHERE ID=" + id.ToString());
        }
        /// <summary>
        /// Rows left Running after an interrupted scan go back to Waiting, and job items with
        /// status 1 go back to 0.
        /// </summary>
        public static void Reset ()
        {
            ConnectionBase.Instance.Execute("UPDATE MESSAGE SET STATUS='Waiting' WHERE STATUS='Running'");
            ConnectionBase.Instance.Execute("UPDATE JOBITEMS SET STATUS=0 WHERE STATUS=1");
        }
        /// <summary>
        /// Any failure, such as a null scalar, is logged and gives 0.
        /// </summary>
        public static int CountBy(string theStatus)
        {
            try
            {
                string cmdString = "Select count(ID) FROM MESSAGE WHERE [STATUS] ='" + (theStatus ?? "").Replace("'", "''") + "'";
                object value = ConnectionBase.Instance.ExecuteScalar(cmdString);
                return Int32.Parse(value.ToString());
            }
            catch (Exception e)
            {
                Log.Add(e);
                return 0;
            }
        }

    }
}
