/*
 * Hashes a string's UTF-8 bytes with SHA-256 and returns them as Base64, 44 characters for the
 * 32-byte digest; the other method Base64-encodes a string without hashing.
 */
using System.Security.Cryptography;
using System.Text;

namespace Core.Util
{
    public class HashHelper
    {
        public static string GetHash(string input)
        {
            using (SHA256 sha = new SHA256CryptoServiceProvider())
            {
                byte[] data = sha.ComputeHash(Encoding.UTF8.GetBytes(input));
                return System.Convert.ToBase64String(data);
            }
        }

        /// <summary>
        /// Reversible encoding: decoding the result gives back the plaintext.
        /// </summary>
        public static string Base64Encode(string plaintext)
        {
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plaintext);
            return System.Convert.ToBase64String(plainTextBytes);
        }
    }
}
