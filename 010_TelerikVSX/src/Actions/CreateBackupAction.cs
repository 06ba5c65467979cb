/*
 * Copies the folders of one or more projects into a backup location when the CreateBackup argument
 * asks for it, and logs each copy against its project. Execute checks the flag, reads the backup
 * root, and calls CreateBackup either for each project in SelectedProjectsList or for the
 * context's current project. Because CreateBackup logs through the WizardContext that Execute
 * stores, it needs Execute to have run first.
 */
using System;
using System.IO;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class CreateBackupAction : ActionBase
    {
        public const string CreateBackupValue = "create";
        public const string CreateBackupKey = "CreateBackup"; 

        private const string BackupFolderKey = "BackupFolder";

        private const string BackupLogTitle = "Backup";
        private const string BackupLogDetail = "Create backup {0}.";

        private const string SelectedProjectsListKey = "SelectedProjectsList";

        private readonly BackupFolderProvider backupFolderProvider;
        private readonly IFileOperator fileOperator;

        public CreateBackupAction()
        {
            this.backupFolderProvider = new BackupFolderProvider();
            this.fileOperator = new FileOperator();
        }

        private WizardContext WizardContext { get; set; }

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // The check is an exact, case-sensitive string comparison, so any value other than
            // "create" skips the backup entirely.
            if ((string)arguments[CreateBackupKey].Value != CreateBackupValue)
            {
                return;
            }

            this.WizardContext = wizardContext;
            var backupFolder = (string)arguments[BackupFolderKey].Value;

            if (arguments.ContainsKey(SelectedProjectsListKey))
            {
                // The stored value has to be a concrete List of IProjectWrapUIComponents; any
                // other collection type fails this cast.
                var selectedProjects = (System.Collections.Generic.List<IProjectWrapUIComponents>)arguments[SelectedProjectsListKey].Value;

                foreach (var projectWrap in selectedProjects)
                {
                    this.CreateBackup(backupFolder, projectWrap);
                }
            }
            else
            {
                this.CreateBackup(backupFolder, this.WizardContext.Project);
            }
        }

        public void CreateBackup(string backupFolder, IProjectWrap projectWrap)
        {
            var projectFolder = Path.GetFullPath(projectWrap.ProjectFolderPath);
            // Only the project folder's last segment names the backup: for example, "C:\src\App"
            // gives "App", which the provider combines with the backup root.
            var projectFolderName = new DirectoryInfo(projectFolder).Name;

            var backupFullPath = this.backupFolderProvider.GetFolder(backupFolder, projectFolderName);

            // Copy failures are caught and logged as errors with the target path and message, so
            // the remaining projects are still backed up. Path or provider errors above this block
            // are not caught.
            try
            {
                this.fileOperator.CopyDirectoryRecursive(projectFolder, backupFullPath);

                this.WizardContext.LogService.Success(projectWrap.ProjectName, BackupLogTitle, string.Format(BackupLogDetail, backupFullPath));
            }
            catch (Exception ex)
            {
                var logDetails = string.Format("{0}; {1}", backupFullPath, ex.Message);
                this.WizardContext.LogService.Error(projectWrap.ProjectName, BackupLogTitle, logDetails);
            }
        }
    }
}
