using System;
using System.Security.Cryptography;
using System.Text;

namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Protects strings with the data protection of the current user: the text is encoded with
    /// the given encoding, protected, and stored as Base64. A value that cannot be protected or
    /// read back gives null.
    /// </summary>
    public class StringEncryptor : IStringEncryptor
    {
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

        public string Decrypt(string protectedValue, byte[] entropy)
        {
            if (protectedValue == null)
            {
                return null;
            }

            try
            {
                var bytes = ProtectedData.Unprotect(Convert.FromBase64String(protectedValue), entropy, DataProtectionScope.CurrentUser);
                return this.encoding.GetString(bytes);
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
