/*
 * Appends timestamped lines to a text file named by the FullName of its Base class.
 */
using System;
using System.IO;

namespace SydeNo.Output
{
    public class UserLog : Base
    {
        System.IO.StreamWriter logwriter = null;
        public UserLog(string name, string path)
        {
            this.Name = name;
            this.Path = path;
        }
    

        /// <summary>
        /// Opens the file in append mode, writes one line and closes it on every call, so nothing
        /// stays open between calls. The timestamp follows the current culture's date format, for
        /// example "03/04/2020 14:05:00: started".
        /// </summary>
        public void Write(string oneline)
        {
             logwriter = new StreamWriter(this.FullName, true);
            oneline =  DateTime.Now.ToString() + ": " + oneline;

            logwriter.WriteLine(oneline);
            logwriter.Close();

        }
    }
}
