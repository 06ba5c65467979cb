/*
 * Holds the authentication scheme name that the credential lookups pass along.
 */
namespace Telerik.NuGet
{
    public class Constants
    {
        public const string BasicAuthenticationTypeString = "Basic";
    }
}
