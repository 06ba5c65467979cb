/*
 * Decides whether a backup folder path can hold copies of the given projects. The path itself must
 * pass the path validator's format and length checks. For each project, the project's backup
 * folder combined with its longest relative file or directory path must pass them too. Longest
 * relative paths come from the retriever and are cached per project object for this validator's
 * lifetime, so later calls skip the disk scan but won't see files added since.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Actions;

namespace Telerik.VSX.Helpers
{
    public class BackupFolderValidator : IBackupFolderValidator
    {
        private readonly ILongestRelativePathRetriever longestRelativePathRetriever;
        private readonly IBackupFolderProvider backupFolderNameProvider;
        private readonly IPathValidator pathValidator;

        /// <summary>
        /// Keyed by the project object. Filled lazily by GetLongestRelativePath and never cleared.
        /// </summary>
        private IDictionary<IProjectWrapUIComponents, string> longestRelativeProjectPathCache;

        public BackupFolderValidator()
            : this(new LongestRelativePathRetriever(), new PathValidator(), new BackupFolderProvider())
        {

        }

        public BackupFolderValidator(ILongestRelativePathRetriever longestRelativePathRetriever, IPathValidator pathValidator, IBackupFolderProvider backupFolderNameProvider)
        {
            this.longestRelativePathRetriever = longestRelativePathRetriever;
            this.backupFolderNameProvider = backupFolderNameProvider;
            this.pathValidator = pathValidator;
            this.longestRelativeProjectPathCache = new Dictionary<IProjectWrapUIComponents, string>();
        }

        /// <summary>
        /// Stops at the first failing project. An empty project list is valid whenever the path
        /// itself is.
        /// </summary>
        public bool IsValid(string path, IList<IProjectWrapUIComponents> projects)
        {
            if (!IsPathValid(path))
            {
                return false;
            }

            foreach (var project in projects)
            {
                if (!AreProjectPathsValid(path, project))
                {
                    return false;
                }
            }

            return true;
        }

        private bool AreProjectPathsValid(string path, IProjectWrapUIComponents project)
        {
            var longestRelativePath = this.GetLongestRelativePath(project);
            // Only the last segment of the project folder is used, e.g. "MyApp" for
            // "C:\Src\MyApp". The provider then builds the backup folder from the chosen path and
            // that name.
            var projectFolderName = new DirectoryInfo(project.ProjectFolderPath).Name;
            var backupFolderName = this.backupFolderNameProvider.GetFolder(path, projectFolderName);
            // E.g. backup folder "D:\Bak\MyApp" with longest relative path
            // "Views\Home\Index.cshtml" gives the full path whose length is checked.
            var targetFolder = Path.Combine(backupFolderName, longestRelativePath);

            return IsPathValid(targetFolder);
        }

        private bool IsPathValid(string path)
        {
            // Both the format check and the length check must pass.
            return pathValidator.IsPathValid(path) && pathValidator.PathLengthConforms(path);
        }

        private string GetLongestRelativePath(IProjectWrapUIComponents project)
        {
            var longestRelativePath = string.Empty;

            if (this.longestRelativeProjectPathCache.ContainsKey(project))
            {
                longestRelativePath = this.longestRelativeProjectPathCache[project];
            }
            else
            {
                longestRelativePath = this.longestRelativePathRetriever.GetLongestRelativePath(project);
                this.longestRelativeProjectPathCache[project] = longestRelativePath;
            }

            return longestRelativePath;
        }
    }
}
