/*
 * A dashboard check that makes sure the configured database exists. It creates the database when
 * it is missing and updates it otherwise.
 */
using System;
using SydeNo.Database;

namespace Dashboard
{
    public class DatabaseConnection : CheckItemBase
    {
        public DatabaseConnection()
        {
            Name = "Database connection";
        }

        public override void Check()
        {
            // Status stays false unless the database exists after the create attempt. Result is
            // appended to and never cleared here.
            Status = false;
            Result += "Database Type is: " + ConnectionBase.SettingCurrentDatabaseType;
            if (!ConnectionBase.Instance.Exists())
            {
                Result += "\r\n Database does not exist, System is creating...";
                ConnectionBase.Instance.Create();
                if (!ConnectionBase.Instance.Exists())
                {
                    Result += "\r\n Failed to create Database ";
                    return;
                }
            }
            else ConnectionBase.Instance.Update();
            Status = true;
        }
    }
}
