using System;
using System.Linq;
using System.Text;

namespace dalviLio.General
{
    public static class Cryptography
    {
        /// <summary>
        /// Returns the MD5 of the input as lowercase hex; a null input throws.
        /// </summary>
        public static string GetMd5Hash(string input)
        {
            System.Security.Cryptography.MD5 md5Hasher = System.Security.Cryptography.MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, giving a 32-character string for the
                // 16-byte hash.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }
    }
}
