/*
 * Writes each unfolded file to its target path under the selected folder and adds it to the
 * wizard's DTE project. FileNameBuilder must be set before CreateFiles is called, because every
 * target name goes through it. Item properties are then set from the file's FileInfo entry, and
 * the file is opened in a view before it is formatted.
 */
using System.Collections.Generic;
using System.IO;
using EnvDTE;
using Telerik.VSX.TextTemplating.Configuration;
using Telerik.VSX.TextTemplating.Helpers;
using Telerik.VSX.WizardEngine;
using FileInfo = Telerik.VSX.TextTemplating.Configuration.FileInfo;

namespace Telerik.VSX.TextTemplating
{
    /// <summary>
    /// Saves the unfolded files under the selected folder, named by FileNameBuilder, and adds them
    /// to the wizard's project with the build action, custom tool and view their entries ask for.
    /// An existing file is left as it is when its entry does not allow overwriting.
    /// </summary>
    public class ProjectFileCreator : IProjectFileCreator
    {
        private const string FormatDocumentCommand = "Edit.FormatDocument";

        private readonly WizardContext wizardContext;
        private readonly string selectedFolder;

        public ProjectFileCreator(WizardContext wizardContext, string selectedFolder)
        {
            this.wizardContext = wizardContext;
            this.selectedFolder = selectedFolder;
        }

        public FileNameBuilder FileNameBuilder { get; set; }

        public void CreateFiles(IDictionary<FileInfo, IUnfoldedFile> files)
        {
            foreach (var pair in files)
            {
                FileInfo fileInfo = pair.Key;
                string targetPath = Path.Combine(this.selectedFolder, this.FileNameBuilder.GetFileName(fileInfo.TargetPath));

                // A skipped file is neither rewritten nor added to the project.
                if (File.Exists(targetPath) && !fileInfo.OverwriteExistingFile)
                {
                    continue;
                }

                // Creates any missing folders the target path needs and leaves existing folders as
                // they are.
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                pair.Value.Save(targetPath);

                ProjectItem item = this.wizardContext.Project.DteProject.ProjectItems.AddFromFile(targetPath);
                this.SetItemProperties(item, fileInfo);
            }
        }

        private void SetItemProperties(ProjectItem item, FileInfo fileInfo)
        {
            // When AddFromFile gave no item, no properties are set.
            if (item == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(fileInfo.BuildAction))
            {
                // ItemType and CustomTool are set only for non-empty entries, so empty ones keep
                // the project's defaults.
                item.Properties.Item("ItemType").Value = fileInfo.BuildAction;
            }

            if (!string.IsNullOrEmpty(fileInfo.CustomTool))
            {
                item.Properties.Item("CustomTool").Value = fileInfo.CustomTool;
            }

            if (!string.IsNullOrEmpty(fileInfo.OpenInSpecifiedView))
            {
                item.Open(fileInfo.OpenInSpecifiedView).Activate();
                // Edit.FormatDocument acts on the active document, so formatting happens only
                // after the item is opened and activated; RunAutoFormat is ignored when no view is
                // given.
                if (fileInfo.RunAutoFormat)
                {
                    item.DTE.ExecuteCommand(FormatDocumentCommand);
                }
            }
        }
    }
}
