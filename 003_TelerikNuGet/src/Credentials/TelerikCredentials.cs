/*
 * Holds a user name and a SecureString password and returns them as a NetworkCredential. It
 * ignores the requested URI and authentication type.
 */
using System;
using System.Net;
using System.Security;

namespace Telerik.NuGet.Credentials
{
    public class TelerikCredentials : ICredentials
    {
        private readonly string userName;
        private readonly SecureString password;

        public TelerikCredentials(string userName, SecureString password)
        {
            this.userName = userName;
            this.password = password;
        }

        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            // Builds a new NetworkCredential on each call from the same stored values.
            return new NetworkCredential(this.userName, this.password);
        }
    }
}
