using System;
using System.Text;

namespace Model.Pomocnicze
{
    public static class StringOperations
    {
        private static readonly Random random = new Random();

        /// <summary>A string of size random upper-case letters.</summary>
        public static string RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            lock (random)
                for (int i = 0; i < size; i++)
                    builder.Append((char)('A' + random.Next(26)));
            return builder.ToString();
        }
    }
}
