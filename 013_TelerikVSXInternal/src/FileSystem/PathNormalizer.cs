using System;
using System.IO;

namespace Telerik.VSX.Internal.FileSystem
{
    /// <summary>
    /// Turns a file URI or code base (file:///C:/x/a.dll) into a local path and drops trailing
    /// separators, so paths from different sources compare equal.
    /// </summary>
    public static class PathNormalizer
    {
        public static string NormalizeLocalPath(string path)
        {
            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && uri.IsFile)
            {
                path = uri.LocalPath;
            }

            var trimmed = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return trimmed.Length > 0 ? trimmed : path;
        }
    }
}
