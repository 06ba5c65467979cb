/*
 * Treats credentials as available only when the object exists and both name and password are
 * non-empty.
 */
using Telerik.WebSite.DataContracts;

namespace Telerik.VSX.Helpers
{
    public class UserCredentialsHelper
    {
        public static bool AreUserCredentialsAvailable(UserCredential userCredentials)
        {
            return (userCredentials != null)
                && (!string.IsNullOrEmpty(userCredentials.Name))
                && (!string.IsNullOrEmpty(userCredentials.Password));
        }
    }
}
