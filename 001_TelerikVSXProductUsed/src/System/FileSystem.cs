/*
 * Thin wrapper over System.IO behind IFileSystem, so callers such as the parsers can be given
 * another implementation. Its file lookup checks one directory at a time with no subfolder
 * recursion. SearchScope picks the start directory, its parent chain, or both in that order, and
 * the first file passing the name or extension predicate wins.
 */
using System;
using System.IO;
using System.Linq;

namespace Telerik.VSX.ProductUsed.System
{
    public class FileSystem : IFileSystem
    {
        public FileInfo FirstFileOrDefault(string fileName, DirectoryInfo directory, SearchScope searchScope)
        {
            return this.FirstFileOrDefault(fileName, directory, searchScope, (f, name) => f.Name == name);
        }

        public FileInfo FirstFileByExtensionOrDefault(string fileExtension, DirectoryInfo directory, SearchScope searchScope)
        {
            // The predicate ignores its name argument and compares the captured extension, which
            // includes the leading dot as FileInfo.Extension does, e.g. .csproj. The comparison is
            // case-sensitive.
            return this.FirstFileOrDefault(fileExtension, directory, searchScope, (f, name) => f.Extension == fileExtension);
        }

        public string ReadAllText(FileInfo fileInfo)
        {
            return File.ReadAllText(fileInfo.FullName);
        }

        public string ReadAllText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        public string GetFileExtension(FileInfo fileInfo)
        {
            return fileInfo.Extension;
        }

        public bool FileExists(FileInfo fileInfo)
        {
            return fileInfo.Exists;
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public string PathCombine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        private FileInfo FirstFileOrDefault(string fileName, DirectoryInfo directory, SearchScope searchScope, Func<FileInfo, string, bool> fileMatchPredicate)
        {
            // Root | ParentsRoot is matched as one combined value. Any other value, including one
            // with no flags set, throws NotImplementedException.
            switch (searchScope)
            {
                case SearchScope.Root:
                    return this.FindFileInRoot(fileName, directory, fileMatchPredicate);
                case SearchScope.ParentsRoot:
                    return this.FindFileInRootAndParentsRoot(fileName, directory.Parent, fileMatchPredicate);
                case SearchScope.Root | SearchScope.ParentsRoot:
                    return this.FindFileInRoot(fileName, directory, fileMatchPredicate) ?? this.FindFileInRootAndParentsRoot(fileName, directory.Parent, fileMatchPredicate);
                default:
                    throw new NotImplementedException();
            }
        }

        private FileInfo FindFileInRootAndParentsRoot(string fileName, DirectoryInfo directory, Func<FileInfo, string, bool> fileMatchPredicate)
        {
            if (directory == null)
            {
                return null;
            }

            // Walks upward until Parent returns null at the filesystem root, checking each
            // directory's own files.
            return this.FindFileInRoot(fileName, directory, fileMatchPredicate) ?? this.FindFileInRootAndParentsRoot(fileName, directory.Parent, fileMatchPredicate);
        }

        private FileInfo FindFileInRoot(string fileName, DirectoryInfo directory, Func<FileInfo, string, bool> fileMatchPredicate)
        {
            if (directory == null)
            {
                return null;
            }

            // GetFiles lists only top-level files, and FirstOrDefault takes the first match in the
            // order they are returned. No match gives null.
            return directory.GetFiles().FirstOrDefault(f => fileMatchPredicate(f, fileName));
        }
    }
}
