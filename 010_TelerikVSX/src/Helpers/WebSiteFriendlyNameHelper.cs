/*
 * Shortens a web site path for display by replacing everything between its first and last
 * backslash with an ellipsis segment. UNC paths keep their leading double backslash, and any other
 * name is returned unchanged.
 */
namespace Telerik.VSX.Helpers
{
    internal class WebSiteFriendlyNameHelper
    {
        private const string NetworkPathPattern = @"\\{0}\";
        private const string LocalPathPattern = @"{0}\";

        public static string GetFriendlyName(string webSiteName)
        {
            string fileName = string.Empty;

            if (IsNetworkPathName(webSiteName))
            {
                fileName = ShortenPath(webSiteName, NetworkPathPattern);
            }
            else if (IsLocalPathName(webSiteName))
            {
                fileName = ShortenPath(webSiteName, LocalPathPattern);
            }
            else
            {
                fileName = webSiteName;
            }

            return fileName;
        }

        private static bool IsLocalPathName(string webSiteName)
        {
            // Greater than zero, so a backslash at position 0 alone does not count.
            return webSiteName.IndexOf('\\') > 0;
        }

        private static bool IsNetworkPathName(string webSiteName)
        {
            return webSiteName.StartsWith(@"\\", System.StringComparison.InvariantCulture);
        }

        private static string ShortenPath(string path, string pathPattern)
        {
            string trimmedPath = path.Trim(new char[] { '\\' });
            int firstSlash = trimmedPath.IndexOf('\\');
            int lastSlash = trimmedPath.LastIndexOf('\\');
            // Example: "\\server\share\dir\site" trims to "server\share\dir\site" with first=6 and
            // last=16. That gives "\share\dir\", so the result is "server\...\site" and, with the
            // network pattern, "\\server\...\site\".
            string changingPart = trimmedPath.Substring(firstSlash, lastSlash - firstSlash + 1);
            string shortPath = trimmedPath.Replace(changingPart, @"\...\");

            return string.Format(pathPattern, shortPath);
        }
    }
}
