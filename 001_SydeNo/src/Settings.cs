using System;
using System.IO;

namespace SydeNo
{
    public class Settings
    {
        public class List
        {
            private static string _ApplicationPath;
            /// <summary>
            /// The folder holding the settings, the licence and the default database. It is
            /// created when first read or set.
            /// </summary>
            public static string ApplicationPath
            {
                get
                {
                    if (_ApplicationPath == null)
                        ApplicationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EmailSafe");
                    return _ApplicationPath;
                }
                set
                {
                    Directory.CreateDirectory(value);
                    _ApplicationPath = value;
                }
            }
        }
    }
}
