using System.Security.Cryptography;
using System.Text;

namespace Core.Security
{
    public class SHA256CryptoProvider
    {
        /// <summary>
        /// HMAC-SHA256 of the UTF-8 value under the UTF-8 key, as lowercase hex.
        /// </summary>
        public static string ComputeHash(string value, string key)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                byte[] data = hmac.ComputeHash(Encoding.UTF8.GetBytes(value));
                var hex = new StringBuilder(data.Length * 2);
                foreach (byte b in data)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
