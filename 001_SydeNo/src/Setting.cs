/*
 * Keeps every setting as text in one in-memory dictionary, which Load fills from the settings file
 * and which each Set writes back to the file in full. Each typed property reads its entry through
 * Get, falling back to a default when the name is missing, and converts the text; its setter
 * converts back to text and calls Set. Get sees only the dictionary, so the properties reflect the
 * file only after Load has run. After parsing, Load creates the output and Pasted folders and
 * copies the current values into the static settings of the database, text-file, version and
 * self-check classes.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SydeNo.Database;
using SydeNo.Messages;
using Dashboard;

namespace SydeNo
{
    /// <summary>
    /// The program's settings, kept as name=value lines in Setting.txt in the settings folder.
    /// Every assignment is written at once, so a later Load reads it back.
    /// </summary>
    public static class Setting
    {
        public static string ApplicationName = "EmailSafe";

        /// <summary>
        /// Shared by Get and Set, and cleared by each Load; its enumeration order is the order in
        /// which Set writes the lines.
        /// </summary>
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        private static string FileName
        {
            // Reading ApplicationPath creates the folder, so Set always has a directory to write
            // the file into.
            get { return Path.Combine(Settings.List.ApplicationPath, "Setting.txt"); }
        }

        /// <summary>
        /// The settings folder itself, so the licence is saved where Program loads it from.
        /// </summary>
        public static string PathDefault
        {
            get { return Settings.List.ApplicationPath; }
        }
        public static string PathOutput
        {
            get { return Get("PathOutput", Path.Combine(PathDefault, "Output")); }
            set { Set("PathOutput", value); }
        }
        public static bool UniqueOnly
        {
            // bool.Parse accepts "True" and "False" in any case, which matches what the setter
            // writes with ToString; any other stored text throws FormatException.
            get { return bool.Parse(Get("UniqueOnly", "False")); }
            set { Set("UniqueOnly", value.ToString()); }
        }
        public static DateTime SelfCheckTime
        {
            // Stored as ticks, so the default "0" reads back as DateTime.MinValue.
            get { return new DateTime(long.Parse(Get("SelfCheckTime", "0"))); }
            set { Set("SelfCheckTime", value.Ticks.ToString()); }
        }
        public static bool SelfCheckResult
        {
            get { return bool.Parse(Get("SelfCheckResult", "False")); }
            set { Set("SelfCheckResult", value.ToString()); }
        }
        public static string LinkforWebsite
        {
            get { return Get("LinkforWebsite", "http://127.0.0.1/"); }
            set { Set("LinkforWebsite", value); }
        }
        public static string LinkforBuyNow
        {
            get { return Get("LinkforBuyNow", "http://127.0.0.1/buynow.html"); }
            set { Set("LinkforBuyNow", value); }
        }
        public static string LinkforLatestVersion
        {
            get { return Get("LinkforLatestVersion", "http://127.0.0.1/latestversion.txt"); }
            set { Set("LinkforLatestVersion", value); }
        }
        public static DatabaseType CurrentDatabaseType
        {
            // An unknown stored name makes Enum.Parse throw ArgumentException.
            get { return (DatabaseType)Enum.Parse(typeof(DatabaseType), Get("CurrentDatabaseType", "Access")); }
            set { Set("CurrentDatabaseType", value.ToString()); }
        }
        /// <summary>
        /// By default an Access file in the settings folder. Kept as assigned, and read back
        /// decrypted when DatabaseConnectionStringIsEncrypted, so Reset Project parses it again.
        /// </summary>
        public static string DatabaseConnectionString
        {
            get
            {
                SydeNo.Database.ConnectionString.Access access = new SydeNo.Database.ConnectionString.Access();
                access.DatabaseName = Path.Combine(PathDefault, "EmailSafe.prj");
                string value = Get("DatabaseConnectionString", access.ToString());
                // Decryption needs the same Token as the one the stored text was encrypted with.
                if (DatabaseConnectionStringIsEncrypted)
                    value = Common.Security.StringProtector.Decrypt(value, Token);
                return value;
            }
            // The value is stored as given, so a caller that turns on the encrypted flag must
            // first store text encrypted with Token.
            set { Set("DatabaseConnectionString", value); }
        }
        public static bool DatabaseConnectionStringIsEncrypted
        {
            get { return bool.Parse(Get("DatabaseConnectionStringIsEncrypted", "False")); }
            set { Set("DatabaseConnectionStringIsEncrypted", value.ToString()); }
        }
        /// <summary>
        /// The key the connection string is encrypted with, made once for this settings folder.
        /// </summary>
        public static string Token
        {
            get
            {
                // On first use this creates a 32-digit hex GUID and writes it to the file at once,
                // so later reads, and runs that call Load, get the same key.
                if (!values.ContainsKey("Token")) Set("Token", Guid.NewGuid().ToString("N"));
                return values["Token"];
            }
        }

        /// <summary>
        /// Reads the settings file and hands the values to the library's settings.
        /// </summary>
        public static void Load()
        {
            // Clearing first stops names left from an earlier Load or Set from surviving a reload.
            values.Clear();
            if (File.Exists(FileName))
            {
                foreach (string line in File.ReadAllLines(FileName))
                {
                    int split = line.IndexOf('=');
                    // Splits at the first '=', so "A=b=c" gives name "A" and value "b=c". Lines
                    // with no '=', or starting with one (split 0), are skipped, and a repeated
                    // name keeps its last line.
                    if (split > 0) values[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            // This comes after parsing because PathOutput may have been read from the file.
            Directory.CreateDirectory(PathOutput);
            string pasted = Path.Combine(PathDefault, "Pasted");
            Directory.CreateDirectory(pasted);

            // These hand-offs copy values once; later assignments through Setting reach these
            // classes only at the next Load.
            ConnectionBase.SettingCurrentDatabaseType = CurrentDatabaseType;
            ConnectionBase.SettingDatabaseConnectionString = DatabaseConnectionString;
            TextFile.SettingPastedTextFileLocation = pasted + Path.DirectorySeparatorChar;
            LatestVersion.SettingLinkforLatestVersion = LinkforLatestVersion;
            CheckItemSet.SettingSelfCheckTime = SelfCheckTime;
            CheckItemSet.SettingSelfCheckResult = SelfCheckResult;
        }

        private static string Get(string name, string defaultValue)
        {
            string value;
            if (values.TryGetValue(name, out value)) return value;
            return defaultValue;
        }
        private static void Set(string name, string value)
        {
            values[name] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> one in values)
                lines.Add(one.Key + "=" + one.Value);
            // The whole file is rewritten on each Set. If the write throws, the in-memory value
            // has already changed.
            File.WriteAllLines(FileName, lines.ToArray());
        }
    }
}
