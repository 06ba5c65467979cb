/*
 * Renames a folder by appending a fixed suffix to its name, and later tells whether a file lies
 * inside such a folder. The check walks up from the file's directory through each parent until a
 * folder name ends with that suffix, which gives true, or the root is passed, which gives false.
 */
using System;
using System.IO;

namespace Telerik.VSX.Helpers
{
    public static class InternalBuildMarker
    {
        private const string InternalBuildFolderNameSuffix = "_LIB";

        public static void MarkAsInternalBuild(string folderPath)
        {
            var directoryInfo = new DirectoryInfo(folderPath);
            var newDirectoryName = directoryInfo.Name + InternalBuildFolderNameSuffix;
            // A root directory has no Parent, so passing a drive root throws
            // NullReferenceException here before anything is moved.
            var newFullDirectoryPath = Path.Combine(directoryInfo.Parent.FullName, newDirectoryName);
            directoryInfo.MoveTo(newFullDirectoryPath);
        }

        public static bool CheckFileBelongsToInternalBuild(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            return CheckDirectoryBelongsToInternalBuildRecursive(fileInfo.Directory);
        }

        private static bool CheckDirectoryBelongsToInternalBuildRecursive(DirectoryInfo directoryInfo)
        {
            // EndsWith(string) is case-sensitive and culture-sensitive, so a folder ending in
            // "_lib" does not match.
            if (directoryInfo.Name.EndsWith(InternalBuildFolderNameSuffix))
            {
                return true;
            }

            var parentDirectory = directoryInfo.Parent;
            if (parentDirectory == null)
            {
                return false;
            }

            if (CheckDirectoryBelongsToInternalBuildRecursive(parentDirectory))
            {
                return true;
            }

            return false;
        }
    }
}
