/*
 * Implements IFileOperator by handing each call to System.IO's File, Directory, Path and
 * FileVersionInfo, or to the solution object of a DTE. It keeps no state, so every result reflects
 * the disk at the moment of the call. Exceptions from those APIs reach the caller unchanged,
 * except in CheckIsLocked, which turns IOException and UnauthorizedAccessException into a locked
 * result. Only a few members add logic of their own: the lock probe, the numbered alternative
 * name, the folder list with an exclusion pattern and the recursive folder copy.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Telerik.VSX.Internal.FileSystem
{
    /// <summary>
    /// IFileOperator over System.IO; every call goes straight to the disk.
    /// </summary>
    public class FileOperator : IFileOperator
    {
        public bool CheckExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public bool CheckDirectoryExists(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }

        /// <summary>
        /// A file counts as locked when it cannot be opened for exclusive writing; a missing file
        /// is not locked.
        /// </summary>
        public bool CheckIsLocked(string filePath)
        {
            // Checked first because FileMode.Open throws FileNotFoundException for a missing file,
            // and that is an IOException, which the catch below would report as locked.
            if (!File.Exists(filePath))
            {
                return false;
            }

            try
            {
                // Asking for ReadWrite with FileShare.None fails while any other handle is open on
                // the file. The using closes the probe handle at once, so the check does not
                // itself leave the file locked.
                using (File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
            catch (System.UnauthorizedAccessException)
            {
                // Opening a read-only file for writing also throws this, so a read-only file
                // counts as locked.
                return true;
            }
        }

        public string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public string GetTempFileName()
        {
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Appends the first free number to the file name, e.g. C:\src\App.html gives
        /// C:\src\App (1).html when App.html exists.
        /// </summary>
        public string GetAlternativeFileName(string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            var name = Path.GetFileNameWithoutExtension(filePath);
            var extension = Path.GetExtension(filePath);
            var alternative = filePath;
            // The first pass tests the given path itself, so a free path is returned unchanged.
            // Otherwise the number rises until a free name is found: with App.html and App
            // (1).html both present, the result is App (2).html.
            for (int i = 1; File.Exists(alternative); i++)
            {
                // The number is always added to the original name, not to the previous attempt, so
                // names never nest as App (1) (2).html.
                alternative = Path.Combine(directory, string.Format("{0} ({1}){2}", name, i, extension));
            }

            return alternative;
        }

        public string GetSolutionFullName(EnvDTE.DTE dte)
        {
            return dte.Solution.FullName;
        }

        public string GetSolutionFileDirectory(EnvDTE.DTE dte)
        {
            return Path.GetDirectoryName(this.GetSolutionFullName(dte));
        }

        public FileVersionInfo GetVersionInfo(string filePath)
        {
            return FileVersionInfo.GetVersionInfo(filePath);
        }

        public IList<string> GetDirectoryFiles(string directoryPath)
        {
            // The returned array is fixed-size behind IList, so Add or Remove on the result throws
            // NotSupportedException; the same holds for the other array-returning members below.
            return Directory.GetFiles(directoryPath);
        }

        public IList<string> GetDirectoryFiles(string directoryPath, string searchPattern)
        {
            return Directory.GetFiles(directoryPath, searchPattern);
        }

        public IList<string> GetDirectoryFiles(string directoryPath, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(directoryPath, searchPattern, searchOption);
        }

        public IList<FileInfo> GetDirectoryFileInfos(string directoryPath, string searchPattern, SearchOption searchOption)
        {
            return new DirectoryInfo(directoryPath).GetFiles(searchPattern, searchOption);
        }

        public IList<string> GetDirectories(string directoryPath)
        {
            return Directory.GetDirectories(directoryPath);
        }

        /// <summary>
        /// The subfolders whose names do not match the given search pattern (e.g. "obj*").
        /// </summary>
        public IList<string> GetDirectories(string directoryPath, string excludeSearchPattern)
        {
            var excluded = Directory.GetDirectories(directoryPath, excludeSearchPattern);
            // Lists the matching folders, then all folders, and keeps the difference. Both lists
            // come from the same call on the same path, so their entries have the same form and
            // ordinal string equality lines them up. For example, "obj*" over bin, obj and objects
            // leaves only bin.
            return Directory.GetDirectories(directoryPath).Except(excluded).ToList();
        }

        public IEnumerable<DirectoryInfo> EnumerateDirectories(string directoryPath)
        {
            // Results are produced as the caller iterates, unlike the GetDirectories overloads,
            // which read the whole list at once.
            return new DirectoryInfo(directoryPath).EnumerateDirectories();
        }

        public IEnumerable<string> EnumerateDirectories(string directoryPath, string searchPattern, SearchOption searchOption)
        {
            return Directory.EnumerateDirectories(directoryPath, searchPattern, searchOption);
        }

        public IEnumerable<string> EnumerateDirectoryFiles(string directoryPath, string searchPattern, SearchOption searchOption)
        {
            return Directory.EnumerateFiles(directoryPath, searchPattern, searchOption);
        }

        public void CreateDirectory(string directoryPath)
        {
            // Also creates any missing parent folders, and does nothing when the folder already
            // exists.
            Directory.CreateDirectory(directoryPath);
        }

        public void Copy(string sourceFilePath, string targetFilePath, bool overwrite)
        {
            // With overwrite false, an existing target makes File.Copy throw IOException.
            File.Copy(sourceFilePath, targetFilePath, overwrite);
        }

        /// <summary>
        /// Copies every file and subfolder, creating the target folders; existing files are
        /// overwritten.
        /// </summary>
        public void CopyDirectoryRecursive(string sourceDirectoryPath, string targetDirectoryPath)
        {
            // Runs at every level of the recursion, so empty source folders are reproduced as
            // well.
            Directory.CreateDirectory(targetDirectoryPath);
            foreach (var filePath in Directory.GetFiles(sourceDirectoryPath))
            {
                File.Copy(filePath, Path.Combine(targetDirectoryPath, Path.GetFileName(filePath)), true);
            }

            foreach (var directoryPath in Directory.GetDirectories(sourceDirectoryPath))
            {
                // Each subfolder keeps its name under the target, so the recursion depth follows
                // the nesting of the source tree.
                this.CopyDirectoryRecursive(directoryPath, Path.Combine(targetDirectoryPath, Path.GetFileName(directoryPath)));
            }
        }

        public void DeleteFile(string filePath)
        {
            // File.Delete raises no error when the file is missing but its folder exists.
            File.Delete(filePath);
        }

        public void WriteTextToFile(string filePath, string text, bool append, Encoding encoding)
        {
            // With append false, the file is created or overwritten; with append true, text is
            // added to the end. The encoding's preamble (for example, the UTF-8 byte order mark)
            // is written only when the stream starts at position zero, so appending to a non-empty
            // file does not repeat it.
            using (var writer = new StreamWriter(filePath, append, encoding))
            {
                writer.Write(text);
            }
        }
    }
}
