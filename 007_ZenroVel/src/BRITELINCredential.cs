using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenroVel
{
    /// <summary>
    /// Hash check of the credentials sent by the External clients: the value sent is the
    /// hexadecimal hash (algorithm by name, e.g. "SHA256" or "MD5") of the ASCII text.
    /// </summary>
    public static class BRITELINCredential
    {
        public static bool VerifyHash(string Text, string HashAlgorithmName, string Hash)
        {
            using (HashAlgorithm algorithm = HashAlgorithm.Create(HashAlgorithmName))
            {
                byte[] data = algorithm.ComputeHash(Encoding.ASCII.GetBytes(Text));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < data.Length; i++)
                    sb.Append(data[i].ToString("X2"));
                return string.Equals(sb.ToString(), Hash, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
