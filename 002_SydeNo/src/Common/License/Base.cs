/*
 * A licence is one line of text: type, description, expiry date (yyyy-MM-dd) and key, separated by
 * commas, e.g. "Pro,Jane Doe,2027-12-31,<key>". LicenseString is everything before the key, and
 * the key is Generate(LicenseString): a digest keyed with this computer's unique ID, so a changed
 * text, or a licence made for another computer, no longer matches. No licence file means a Trial.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common.License
{
    public class Base
    {
        public static Base CurrentLicense = new Base();

        /// <summary>
        /// The folder of the licence file; a trailing separator is allowed.
        /// </summary>
        public string Path = "";
        public string LicenseString = "";
        public string Key = "";
        public string LicenseType = "Trial";
        public string Description = "";
        public DateTime ExpiredDate = DateTime.MaxValue;

        public bool IsExpired
        {
            get { return ExpiredDate < DateTime.Today; }
        }

        public bool IsValid()
        {
            return LicenseString != "" && Generate(LicenseString) == Key;
        }

        public string Generate(string text)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(UniqueID.GetCPUID())))
                return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
        }

        public void Load()
        {
            if (File.Exists(FileName))
                Load(File.ReadAllText(FileName));
        }

        public void Load(string text)
        {
            string[] fields = text.Trim().Split(',');
            int n = fields.Length;
            LicenseString = string.Join(",", fields, 0, n - 1);
            Key = fields[n - 1].Trim();
            LicenseType = fields[0].Trim();
            Description = n > 3 ? string.Join(",", fields, 1, n - 3).Trim() : "";
            if (n < 3 || !DateTime.TryParseExact(fields[n - 2].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out ExpiredDate))
                ExpiredDate = DateTime.MinValue;
        }

        public void Save()
        {
            File.WriteAllText(FileName, LicenseString + "," + Key);
        }

        private string FileName
        {
            get { return System.IO.Path.Combine(Path.TrimEnd('\\', '/'), "License.txt"); }
        }
    }
}
