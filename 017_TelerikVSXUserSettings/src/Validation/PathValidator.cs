using System;
using System.IO;
using System.Linq;

namespace Telerik.VSX.UserSettings.Validation
{
    /// <summary>
    /// Provides methods for performing path-related validations.
    /// </summary>
    /// <remarks>
    /// This class may be responsible for validation of any path values, stored in the Telerik Options Dialog.
    /// </remarks>
    public class PathValidator
    {
        /// <summary>
        /// A path passes when it has no invalid characters, is rooted, and is either a UNC path or
        /// starts at an existing logical drive.
        /// </summary>
        public static bool IsPathValid(string path)
        {
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            // Relative paths fail here, so only absolute paths reach the drive check.
            if (!Path.IsPathRooted(path))
            {
                return false;
            }

            if (IsValidUncPath(path))
            {
                return true;
            }

            // For example, "c:\temp" has the root "c:\", which matches the drive "C:\" because the
            // comparison ignores case.
            string rootPath = Path.GetPathRoot(path);
            var availableDrives = Environment.GetLogicalDrives();
            var isRootPathValid = availableDrives.Contains(rootPath, StringComparer.InvariantCultureIgnoreCase);

            return isRootPathValid;
        }

        private static bool IsValidUncPath(string path)
        {
            // Uri throws on strings it cannot parse, which counts here as not being UNC.
            try
            {
                var uri = new Uri(path);
                return uri.IsUnc;
            }
            catch
            {
                return false;
            }
        }
    }
}
