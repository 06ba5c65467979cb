/*
 * Path helpers that build a path relative to a root folder, combine many segments, and strip
 * level-up segments.
 */
using System;
using System.IO;
using System.Linq;

namespace Telerik.VSX.Helpers
{
    public static class PathExtensions
    {
        public static string GetRelativePath(string rootPath, string filePath)
        {
            if (!Path.IsPathRooted(filePath))
            {
                throw new ArgumentException("Filepath must be rooted. " + filePath, "filePath");
            }

            // A trailing separator is needed, or Uri treats the last folder as a file. Example:
            // root C:\a with file C:\a\b\c.txt gives b\c.txt.
            if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                rootPath += Path.DirectorySeparatorChar;
            }

            Uri fileUri = new Uri(filePath);
            Uri rootUri = new Uri(rootPath);
            Uri relUri = rootUri.MakeRelativeUri(fileUri);

            string relativePath = Uri.UnescapeDataString(relUri.ToString());

            // Escaped characters such as "%20" are turned back into the real characters.
            return relativePath.Replace('/', Path.DirectorySeparatorChar);
        }

        public static string Combine(params string[] paths)
        {
            // Folds the segments left to right through Path.Combine. An empty array throws,
            // because Aggregate has no seed.
            return paths.Aggregate(Path.Combine);
        }

        public static string RemoveLevelUpStrings(string path)
        {
            const string levelUpString = @"..\";
            // Removes only the literal backslash form, so "..\..\lib\a.dll" becomes "lib\a.dll"
            // while "../lib" is unchanged.
            var returnPath = path.Replace(levelUpString, string.Empty);
            return returnPath;
        }
    }
}
