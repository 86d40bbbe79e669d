/*
 * Appends timestamped lines to SydeNo.log beside the assembly. Common.Log is the class; the global
 * Log derives from it so every namespace can call Log.Add unqualified. Writing never throws.
 */
using System;
using System.IO;

namespace Common
{
    public class Log
    {
        private static readonly object locker = new object();
        private static string FileName = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(typeof(Log).Assembly.Location), "SydeNo.log");

        public static void Add(string text)
        {
            try
            {
                lock (locker)
                {
                    File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ": " + text + Environment.NewLine);
                }
            }
            catch { }
        }
        public static void Add(Exception e)
        {
            Add(Convert.ToString(e));
        }
        public static void Add(string text, Exception e)
        {
            Add(text + " " + e);
        }
        public static void Add(Exception e, string text)
        {
            Add(text, e);
        }
    }
}

/// <summary>
/// The name every namespace uses for Common.Log.
/// </summary>
public class Log : Common.Log
{
}
