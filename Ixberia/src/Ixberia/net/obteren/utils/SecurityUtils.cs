using System.Security.Cryptography;
using System.Text;

namespace Ixberia.net.obteren.utils
{
    public static class SecurityUtils
    {
        /// <summary>
        /// A bit of noise helps prevent the use of dictionary attacks, among other things. 
        /// </summary>
        private static readonly byte[] aditionalEntropy = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// Encrypts the password with DPAPI for the current user and returns it as a Base64 string.
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string EncryptPassword(string password)
        {
            // Null and empty pass through unchanged, so an unset password round-trips as itself
            // rather than as ciphertext.
            if (string.IsNullOrEmpty(password))
            {
                return password;
            }
            // Bytes are UTF-16 (Encoding.Unicode). DecryptPassword must use the same encoding,
            // entropy and scope. Only the same Windows user can unprotect the result.
            return System.Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(password), aditionalEntropy, DataProtectionScope.CurrentUser));
        }

        public static string DecryptPassword(string encryptedPassword)
        {
            if (string.IsNullOrEmpty(encryptedPassword))
            {
                return encryptedPassword;
            }
            // FromBase64String throws FormatException on non-Base64 text. Unprotect throws
            // CryptographicException for data protected by another user or with other entropy.
            byte [] plaintext = System.Convert.FromBase64String(encryptedPassword);
            plaintext = ProtectedData.Unprotect(plaintext, aditionalEntropy, DataProtectionScope.CurrentUser);
            return Encoding.Unicode.GetString(plaintext);
        }

    }
}
