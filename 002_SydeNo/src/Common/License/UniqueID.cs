/*
 * A stable ID of this computer: the hash of its machine id (/etc/machine-id), or of its host name
 * where there is none.
 */
using System;
using System.IO;
using Common.Security;

namespace Common.License
{
    public class UniqueID
    {
        public static string GetCPUID()
        {
            string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
            if (id == "") id = Environment.MachineName;
            return Hash.String(id);
        }
    }
}
