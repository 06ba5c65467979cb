using System;
using System.IO;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Checks that a path is well formed and short enough for the file system.
    /// </summary>
    public class PathValidator : IPathValidator
    {
        /// <summary>
        /// The longest full path that the .NET Framework file APIs accept.
        /// </summary>
        internal const int MaxPathLength = 259;

        public bool IsPathValid(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            try
            {
                return Path.IsPathRooted(path) && !string.IsNullOrEmpty(Path.GetFullPath(path));
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException || ex is System.Security.SecurityException)
            {
                return false;
            }
        }

        public bool PathLengthConforms(string path)
        {
            return path != null && path.Length <= MaxPathLength;
        }
    }
}
