namespace Core.Enums
{
    /// <summary>
    /// Numbered from 0, so default(JwtHashAlgorithm) is HS256 and an unset field selects HS256.
    /// </summary>
    public enum JwtHashAlgorithm
    {
        /// <summary>
        /// Hash-based message authentication code (HMAC) using SHA-256.
        /// </summary>
        HS256 = 0,

        /// <summary>
        /// Hash-based message authentication code (HMAC) using SHA-384.
        /// </summary>
        HS384 = 1,

        /// <summary>
        /// Hash-based message authentication code (HMAC) using SHA-512.
        /// </summary>
        HS512 = 2
    }
}
