using System;

namespace Telerik.VSX.Internal.FileSystem
{
    /// <summary>
    /// The encoding of the user data file (User.data). The first commit hides it, and it stays
    /// hidden: both directions refuse, so callers fall back as they do for an unreadable file.
    /// </summary>
    public static class FileEncoder
    {
        private const string HiddenEncodingMessage = "The encoding of the user data file is not part of this build.";

        public static void Encode(string text, string filePath)
        {
            throw new NotSupportedException(HiddenEncodingMessage);
        }

        public static string Decode(string filePath)
        {
            throw new NotSupportedException(HiddenEncodingMessage);
        }
    }
}
