/*
 * Hashes a username with SHA256CryptoProvider.ComputeHash, keyed by a fixed string literal.
 */
using Core.Security;

namespace Core.Util
{
    public class IntercomHelper
    {
        public static string GetUserHash(string username)
        {
            return SHA256CryptoProvider.ComputeHash(username, "INTERCOM_SECRET_PLACEHOLDER");
        }
    }
}
