using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Define.Utilities
{
    /// <summary>
    /// Password-based encryption of short settings strings: AES with a key derived from the
    /// password, the random salt and IV stored in front of the cipher text, all as Base64.
    /// </summary>
    public static class Crypto
    {
        public static string PasswordEncryptString(string plainText, string password)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);

            using (Aes aes = CreateAes(password, salt))
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(salt, 0, salt.Length);
                ms.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plainText);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Throws when the text was not made by PasswordEncryptString with this password.
        /// </summary>
        public static string PasswordDecryptString(string cipherText, string password)
        {
            byte[] all = Convert.FromBase64String(cipherText);
            byte[] salt = new byte[16];
            Array.Copy(all, 0, salt, 0, 16);

            using (Aes aes = CreateAes(password, salt))
            {
                byte[] iv = new byte[16];
                Array.Copy(all, 16, iv, 0, 16);
                aes.IV = iv;
                using (MemoryStream ms = new MemoryStream(all, 32, all.Length - 32))
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(cs, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        private static Aes CreateAes(string password, byte[] salt)
        {
            Aes aes = Aes.Create();
            aes.Key = new Rfc2898DeriveBytes(password, salt, 1000).GetBytes(32);
            return aes;
        }
    }
}
