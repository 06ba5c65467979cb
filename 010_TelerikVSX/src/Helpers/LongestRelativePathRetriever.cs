/*
 * Finds the longest path under a project folder and returns it relative to that folder. It scans
 * all files and subdirectories recursively through the file operator. BackupFolderValidator uses
 * this to size the deepest path a project copy would create.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    public class LongestRelativePathRetriever : ILongestRelativePathRetriever
    {
        private readonly IFileOperator fileOperator;

        public LongestRelativePathRetriever()
            : this(new FileOperator())
        {

        }

        public LongestRelativePathRetriever(IFileOperator fileOperator)
        {
            this.fileOperator = fileOperator;
        }

        public string GetLongestRelativePath(IProjectWrapUIComponents project)
        {
            var files = this.fileOperator.EnumerateDirectoryFiles(project.ProjectFolderPath, "*", SearchOption.AllDirectories);
            var directories = this.fileOperator.EnumerateDirectories(project.ProjectFolderPath, "*", SearchOption.AllDirectories);
            var longestPathForFiles = this.GetLongestPath(files);
            var longestPathForDirectories = this.GetLongestPath(directories);

            string longestPath;
            // On equal length the directory path wins, which gives the same length either way.
            if (longestPathForFiles.Length > longestPathForDirectories.Length)
            {
                longestPath = longestPathForFiles;
            }
            else
            {
                longestPath = longestPathForDirectories;
            }

            // E.g. folder "C:\P" and longest "C:\P\Views\Home\Index.cshtml" give
            // "Views\Home\Index.cshtml". If the folder is empty, longestPath is "", and
            // MakeRelative returns null for a non-empty folder path.
            var longestRelativePath = PathHelper.MakeRelative(project.ProjectFolderPath, longestPath);
            return longestRelativePath;
        }


        private string GetLongestPath(IEnumerable<string> paths)
        {
            // Picks the first of the longest paths in enumeration order. An empty sequence yields
            // an empty string instead of null.
            var longestPath = paths.OrderByDescending(p => p.Length).FirstOrDefault() ?? string.Empty;
            return longestPath;
        }
    }
}
