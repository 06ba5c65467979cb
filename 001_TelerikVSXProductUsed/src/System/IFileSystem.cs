/*
 * Wraps file lookup within a directory by SearchScope, existence checks, extension lookup, text
 * reading and path joining. Callers treat null from the lookup methods as "no matching file".
 */
using System.IO;

namespace Telerik.VSX.ProductUsed.System
{
    public interface IFileSystem
    {
        FileInfo FirstFileOrDefault(string fileName, DirectoryInfo directory, SearchScope searchScope);

        FileInfo FirstFileByExtensionOrDefault(string fileExtension, DirectoryInfo directory, SearchScope searchScope);

        bool FileExists(FileInfo fileInfo);

        bool FileExists(string filePath);

        string GetFileExtension(FileInfo fileInfo);

        string ReadAllText(FileInfo fileInfo);

        string ReadAllText(string filePath);

        string PathCombine(string path1, string path2);
    }
}
