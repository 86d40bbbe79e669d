/*
 * MD5 digests as hex strings, of a text (UTF-8) or of a file's bytes. CheckFile tells whether the
 * file can be opened for reading, which fails while another process holds it for writing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common.Security
{
    public class Hash
    {
        public static string String(string text)
        {
            return Digest(new MemoryStream(Encoding.UTF8.GetBytes(text)));
        }
        public static string File(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                return Digest(stream);
        }
        public static bool CheckFile(string path)
        {
            try
            {
                new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read).Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static string Digest(Stream stream)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
        }
    }
}
