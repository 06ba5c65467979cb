using System;
using System.Collections.Generic;
using System.IO;
using EnvDTE;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// Walks a project's item tree. Paths are relative to the project folder, their parts
    /// separated by backslashes (or slashes); an empty path is the project itself. Item names are
    /// compared without regard to case.
    /// </summary>
    public class ProjectFileLocator : IProjectFileLocator
    {
        private static readonly char[] Separators = new[] { '\\', '/' };

        private readonly IProjectWrap project;

        public ProjectFileLocator(IProjectWrap project)
        {
            this.project = project;
        }

        /// <summary>
        /// Returns null when a part of the path is not an item of the project.
        /// </summary>
        public ProjectItem GetProjectItemForPath(string projectRelativePath)
        {
            ProjectItem item = null;
            ProjectItems items = this.project.DteProject.ProjectItems;
            foreach (string part in SplitPath(projectRelativePath))
            {
                item = FindItem(items, part);
                if (item == null)
                {
                    return null;
                }

                items = item.ProjectItems;
            }

            return item;
        }

        /// <summary>
        /// The names of the items right under the path; none when the path is not in the project.
        /// </summary>
        public IList<string> GetProjectItemNames(string projectRelativePath)
        {
            var names = new List<string>();
            ProjectItems items = this.GetItemsUnder(projectRelativePath);
            if (items != null)
            {
                foreach (ProjectItem item in items)
                {
                    names.Add(item.Name);
                }
            }

            return names;
        }

        /// <summary>
        /// The paths of all items under the path, folders before their contents; for example
        /// "Lib" gives "Lib\Design" and "Lib\Design\A.dll".
        /// </summary>
        public IEnumerable<string> GetAllProjectItemPaths(string projectRelativePath)
        {
            var paths = new List<string>();
            ProjectItems items = this.GetItemsUnder(projectRelativePath);
            if (items != null)
            {
                string root = string.Join("\\", SplitPath(projectRelativePath));
                CollectPaths(items, root, paths);
            }

            return paths;
        }

        /// <summary>
        /// The folder of the file relative to the project folder ("" for the project folder
        /// itself), or null when the file lies outside the project folder.
        /// </summary>
        public string GetProjectRelativeContainingDir(string fullFilePath)
        {
            string projectFolder = Path.GetFullPath(this.project.ProjectFolderPath).TrimEnd(Separators);
            string fileFolder = Path.GetDirectoryName(Path.GetFullPath(fullFilePath)).TrimEnd(Separators);

            if (string.Equals(fileFolder, projectFolder, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }

            string prefix = projectFolder + Path.DirectorySeparatorChar;
            if (!fileFolder.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return string.Join("\\", SplitPath(fileFolder.Substring(prefix.Length)));
        }

        private static string[] SplitPath(string path)
        {
            return (path ?? string.Empty).Split(Separators, StringSplitOptions.RemoveEmptyEntries);
        }

        private static ProjectItem FindItem(ProjectItems items, string name)
        {
            if (items == null)
            {
                return null;
            }

            foreach (ProjectItem item in items)
            {
                if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        private static void CollectPaths(ProjectItems items, string parentPath, IList<string> paths)
        {
            foreach (ProjectItem item in items)
            {
                string path = string.IsNullOrEmpty(parentPath) ? item.Name : parentPath + "\\" + item.Name;
                paths.Add(path);
                if (item.ProjectItems != null)
                {
                    CollectPaths(item.ProjectItems, path, paths);
                }
            }
        }

        private ProjectItems GetItemsUnder(string projectRelativePath)
        {
            if (SplitPath(projectRelativePath).Length == 0)
            {
                return this.project.DteProject.ProjectItems;
            }

            ProjectItem item = this.GetProjectItemForPath(projectRelativePath);
            return item == null ? null : item.ProjectItems;
        }
    }
}
