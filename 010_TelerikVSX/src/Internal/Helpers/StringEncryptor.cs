/*
 * Turns a string into bytes with the given encoding, protects them with ProtectedData for the
 * current Windows user and the caller's entropy, then Base64-encodes them; Decrypt undoes each
 * step in reverse. Both calls need the same encoding and entropy.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Encrypts strings with the Windows data protection of the current user; the result is
    /// Base64 text. Values that cannot be protected or read give null.
    /// </summary>
    public class StringEncryptor : IStringEncryptor
    {
        /// <summary>
        /// Must match the encoding used when the value was encrypted, or Decrypt returns different
        /// text.
        /// </summary>
        private readonly Encoding encoding;

        public StringEncryptor(Encoding encoding)
        {
            this.encoding = encoding;
        }

        public string Encrypt(string value, byte[] entropy)
        {
            if (value == null)
            {
                return null;
            }

            try
            {
                var protectedBytes = ProtectedData.Protect(this.encoding.GetBytes(value), entropy, DataProtectionScope.CurrentUser);
                return Convert.ToBase64String(protectedBytes);
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        public string Decrypt(string encryptedValue, byte[] entropy)
        {
            if (encryptedValue == null)
            {
                return null;
            }

            try
            {
                // Text that is not Base64 makes FromBase64String throw FormatException, and wrong
                // entropy or another user's data makes Unprotect throw; both give null.
                var bytes = ProtectedData.Unprotect(Convert.FromBase64String(encryptedValue), entropy, DataProtectionScope.CurrentUser);
                return this.encoding.GetString(bytes);
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
            {
                return null;
            }
        }
    }
}
