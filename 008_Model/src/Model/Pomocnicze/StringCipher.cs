using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Model.Pomocnicze
{
    /// <summary>
    /// Encrypts text with AES under a key derived from a pass phrase (PBKDF2 with a random salt);
    /// the result is Base64 of salt + IV + cipher text.
    /// </summary>
    public static class StringCipher
    {
        private const int SaltSize = 16;
        private const int Iterations = 1000;

        public static string Encrypt(string plainText, string passPhrase)
        {
            if (plainText == null) return null;
            byte[] salt = new byte[SaltSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(passPhrase, salt, Iterations))
            using (Aes aes = Aes.Create())
            {
                aes.Key = key.GetBytes(32);
                aes.GenerateIV();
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
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            if (string.IsNullOrEmpty(cipherText)) return cipherText;
            byte[] all = Convert.FromBase64String(cipherText);
            byte[] salt = new byte[SaltSize];
            Array.Copy(all, salt, SaltSize);
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(passPhrase, salt, Iterations))
            using (Aes aes = Aes.Create())
            {
                aes.Key = key.GetBytes(32);
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(all, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int offset = SaltSize + iv.Length;
                using (MemoryStream ms = new MemoryStream(all, offset, all.Length - offset))
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(cs, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }
    }
}
