/*
 * Encrypts a text with AES under a key derived from a token (PBKDF2 with a random salt). The
 * result is Base64 of the salt followed by the cipher text; only the same token decrypts it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common.Security
{
    public class StringProtector
    {
        public static string Encrypt(string text, string token)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            byte[] data = Encoding.UTF8.GetBytes(text);
            byte[] cipher;
            using (ICryptoTransform t = Create(token, salt).CreateEncryptor())
                cipher = t.TransformFinalBlock(data, 0, data.Length);
            byte[] result = new byte[salt.Length + cipher.Length];
            salt.CopyTo(result, 0);
            cipher.CopyTo(result, salt.Length);
            return Convert.ToBase64String(result);
        }
        public static string Decrypt(string text, string token)
        {
            byte[] data = Convert.FromBase64String(text);
            byte[] salt = new byte[16];
            Array.Copy(data, salt, salt.Length);
            using (ICryptoTransform t = Create(token, salt).CreateDecryptor())
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, salt.Length, data.Length - salt.Length));
        }
        private static Aes Create(string token, byte[] salt)
        {
            Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(token, salt, 10000);
            Aes aes = Aes.Create();
            aes.Key = derive.GetBytes(32);
            aes.IV = derive.GetBytes(16);
            return aes;
        }
    }
}
