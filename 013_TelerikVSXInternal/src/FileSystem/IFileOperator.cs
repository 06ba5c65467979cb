/*
 * Declares the file, folder, path and version lookups, plus two solution path lookups through a
 * DTE, that FileOperator implements over System.IO. Whole listings come back as IList and lazy
 * enumerations as IEnumerable.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Telerik.VSX.Internal.FileSystem
{
    /// <summary>
    /// File and folder operations, so callers can be run against something other than the disk.
    /// </summary>
    public interface IFileOperator
    {
        bool CheckExists(string filePath);

        bool CheckDirectoryExists(string directoryPath);

        /// <summary>
        /// True when the file cannot be opened for exclusive writing; FileOperator gives false for
        /// a missing file.
        /// </summary>
        bool CheckIsLocked(string filePath);

        string CombinePath(string path1, string path2);

        string GetDirectoryName(string path);

        string GetFileNameWithoutExtension(string path);

        string GetTempFileName();

        /// <summary>
        /// Returns the given path when it is free, otherwise the first numbered variant of it.
        /// </summary>
        string GetAlternativeFileName(string filePath);

        string GetSolutionFullName(EnvDTE.DTE dte);

        string GetSolutionFileDirectory(EnvDTE.DTE dte);

        FileVersionInfo GetVersionInfo(string filePath);

        IList<string> GetDirectoryFiles(string directoryPath);

        IList<string> GetDirectoryFiles(string directoryPath, string searchPattern);

        IList<string> GetDirectoryFiles(string directoryPath, string searchPattern, SearchOption searchOption);

        IList<FileInfo> GetDirectoryFileInfos(string directoryPath, string searchPattern, SearchOption searchOption);

        IList<string> GetDirectories(string directoryPath);

        /// <summary>
        /// The pattern selects the folders to leave out, not the ones to keep.
        /// </summary>
        IList<string> GetDirectories(string directoryPath, string excludeSearchPattern);

        IEnumerable<DirectoryInfo> EnumerateDirectories(string directoryPath);

        IEnumerable<string> EnumerateDirectories(string directoryPath, string searchPattern, SearchOption searchOption);

        IEnumerable<string> EnumerateDirectoryFiles(string directoryPath, string searchPattern, SearchOption searchOption);

        void CreateDirectory(string directoryPath);

        void Copy(string sourceFilePath, string targetFilePath, bool overwrite);

        /// <summary>
        /// Existing files in the target are overwritten.
        /// </summary>
        void CopyDirectoryRecursive(string sourceDirectoryPath, string targetDirectoryPath);

        void DeleteFile(string filePath);

        void WriteTextToFile(string filePath, string text, bool append, Encoding encoding);
    }
}
