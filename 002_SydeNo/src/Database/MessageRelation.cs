/*
 * One MESSAGERELATION row linking a message to its parent and category. Save writes the three IDs
 * as literal numbers and leaves ID to the database.
 */
using System;


namespace SydeNo.Database
{
    public class MessageRelation
    {

        public long ID;
        public long MessageID;

        public long ParentID;

        public long CategoryID;

        public void Save()
        {
            string cmdString = @"Insert into MESSAGERELATION
([MESSAGEID],[PARRENTID],[CATEGORYID]) values  ({0},{1},{2})";
            cmdString = String.Format(cmdString, MessageID, ParentID, CategoryID);
            ConnectionBase.Instance.Execute(cmdString);
        }
    }
}
