/*
 * Strips a base path prefix from a path. Returns null when either argument is null or the path
 * does not start with the base.
 */
#region Using Directives

using System;
using System.IO;

#endregion

namespace Telerik.VSX.Helpers
{
    public class PathHelper
    {
        public static String MakeRelative(string basePath, string path)
        {
            if (basePath == null)
            {
                return null;
            }
            if (path == null)
            {
                return null;
            }
            // The match is purely textual and case-sensitive: base "C:\Pro" matches "C:\Project\a"
            // and leaves "ject\a".
            if (!path.StartsWith(basePath))
            {
                return null;
            }

            var relativeToBasePath = path.Remove(0, basePath.Length);
            // Trims separators at both ends, so base "C:\P" and path "C:\P\a\" give "a".
            relativeToBasePath = relativeToBasePath.Trim(new char[] { Path.DirectorySeparatorChar });

            return relativeToBasePath;
        }
    }
}
