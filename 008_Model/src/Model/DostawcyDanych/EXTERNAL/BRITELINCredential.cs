using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Model.DostawcyDanych.EXTERNAL
{
    /// <summary>
    /// Client side of ZenroVel's CustomPass: the user name and password are the hexadecimal hashes
    /// of the same date-derived texts the service checks with VerifyHash, so client and service
    /// must agree on the day.
    /// </summary>
    public static class BRITELINCredential
    {
        public static ICredentials DefaultCredential()
        {
            int dayOfMonth = (DateTime.Now.Day + 5 + DateTime.Now.Year + 2 + DateTime.Now.Year);
            string userName = ComputeHash("BriteLin" + dayOfMonth.ToString() + "External", "SHA256");
            string password = ComputeHash(DateTime.Now.Day.ToString() + dayOfMonth.ToString() + "ExT", "MD5");
            return new NetworkCredential(userName, password);
        }

        private static string ComputeHash(string text, string hashAlgorithmName)
        {
            using (HashAlgorithm algorithm = HashAlgorithm.Create(hashAlgorithmName))
            {
                byte[] hash = algorithm.ComputeHash(Encoding.ASCII.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
