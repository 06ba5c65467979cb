/*
 * Finds the default namespace for new items in a folder by reading the DefaultNamespace property
 * from the project or from the project item for that folder.
 */
using System;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.TextTemplating.Helpers
{
    internal class ItemTemplateNamespaceGetter
    {
        private const string DefaultNamespacePropertyName = "DefaultNamespace";
        private const string FullPathPropertyName = "FullPath";
        private IProjectWrap project;

        public ItemTemplateNamespaceGetter(IProjectWrap project)
        {
            this.project = project;
        }

        public string GetDefaultNamespaceForFolder(string fullPath)
        {
            string fullPathWithoutTrailingBackslash = EnsureNoTrailingBackSlash(fullPath);

            // The project root, with or without a trailing backslash, and folders outside the
            // project use the project's own DefaultNamespace.
            if ((fullPath == this.project.ProjectFolderPath || fullPathWithoutTrailingBackslash == this.project.ProjectFolderPath)
                || (!fullPath.StartsWith(this.project.ProjectFolderPath)))
            {
                return (string)this.project.DteProject.Properties.Item(DefaultNamespacePropertyName).Value;
            }
            else
            {
                // For example, project C:\P with C:\P\Views\ becomes Views once both backslashes
                // are trimmed, and that relative path is looked up as a project item.
                string folderName = fullPathWithoutTrailingBackslash.Remove(0, this.project.ProjectFolderPath.Length);

                folderName = EnsureNoStartingBackSlash(folderName);
                ProjectFileLocator locator = new ProjectFileLocator(this.project);

                var item = locator.GetProjectItemForPath(folderName);

                if (item == null)
                {
                    // A folder inside the project path that has no matching project item gives no
                    // namespace, so the method throws.
                    throw new InvalidOperationException("Cannot get namespace for requested unfold folder");
                }

                return (string)item.Properties.Item(DefaultNamespacePropertyName).Value;
            }
        }

        private string EnsureNoTrailingBackSlash(string path)
        {
            if (path.EndsWith(@"\"))
            {
                return path.Substring(0, path.Length - 1);
            }
            return path;
        }

        private string EnsureNoStartingBackSlash(string path)
        {
            if (path.StartsWith(@"\"))
            {
                return path.Substring(1, path.Length - 1);
            }
            return path;
        }
    }
}
