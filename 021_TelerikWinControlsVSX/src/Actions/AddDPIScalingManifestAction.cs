/*
 * Adds or removes an app.manifest in a project as a wizard action. Execute first runs Initialize
 * to read the main assembly path and the add/remove choice. It then builds a project file manager
 * and a file helper, and stops early when the DPI helper rejects the main assembly's file version.
 * Otherwise it records the Solution Explorer state and lets ModifyProject do its work.
 * ModifyProject either copies the manifest found beside the main assembly into the project and
 * points ApplicationManifest at it, or deletes the project item. Execute then restores the
 * recorded state.
 */
using System.IO;

using EnvDTE;

using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;

using Telerik.VSX.Actions;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.WinControls.VSX.Actions
{
    internal class AddDPIScalingManifestAction : ProjectActionBase
    {
        protected IProjectFileManager FileManager { get; set; }

        protected IFileOperator FileOperator { get; set; }

        protected HDPIScalingHelper HDPIScalingHelper { get; set; }

        /// <summary>
        /// Full path of the installed main assembly, taken from the MainAssemblyLoadInformation
        /// argument; stays null when that argument is absent.
        /// </summary>
        protected string MainAssemblyLoadInfo { get; private set; }

        /// <summary>
        /// An explicit argument wins; without one the value is read from the project's globals and
        /// defaults to false.
        /// </summary>
        protected bool ShouldAddDPIScalingManifest { get; private set; }

        private const string ManifestName = "app.manifest";

        private IProjectWrap project;

        private ILogService logService;

        private LogService fileManagerLogService;

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments, IProjectWrap projectWrap)
        {
            this.Initialize(arguments, projectWrap);

            this.project = projectWrap;
            this.logService = wizardContext.LogService;

            this.fileManagerLogService = new LogService(wizardContext.DTE);
            this.FileManager = new ProjectFileManager(this.project, fileManagerLogService);

            this.FileOperator = new FileOperator();
            this.HDPIScalingHelper = new HDPIScalingHelper();

            // The version check needs MainAssemblyLoadInfo, which is why Initialize has to run
            // before it.
            var mainAssemblyFileInfo = this.FileOperator.GetVersionInfo(this.MainAssemblyLoadInfo);

            if (!this.HDPIScalingHelper.IsHDPIScalingSupported(mainAssemblyFileInfo.FileVersion))
            {
                return;
            }

            // Recording before ModifyProject and reverting afterwards returns the Solution
            // Explorer tree to its recorded state once items have been added or deleted.
            var solutionExpolorerPersister = new SolutionExplorerPersister((EnvDTE80.DTE2)wizardContext.DTE);
            solutionExpolorerPersister.RecordSolutionExplorerState();

            this.ModifyProject();

            solutionExpolorerPersister.RevertToRecordedState();
        }

        protected void Initialize(IPropertyDataDictionary arguments, IProjectWrap projectWrap)
        {
            if (arguments.ContainsKey("MainAssemblyLoadInformation"))
            {
                this.MainAssemblyLoadInfo = (string)arguments["MainAssemblyLoadInformation"].Value;
            }

            if (arguments.ContainsKey("ShouldAddDPIScalingManifest"))
            {
                this.ShouldAddDPIScalingManifest = (bool)arguments["ShouldAddDPIScalingManifest"].Value;
            }
            else
            {
                this.ShouldAddDPIScalingManifest = this.GetShouldADddDPIScaingManifestFromProject(projectWrap);
            }
        }

        protected virtual void ModifyProject()
        {
            if (this.ShouldAddDPIScalingManifest)
            {
                var dpiScalingManifestFilePath = this.GetDPIScalingManifestFilePath();

                // The file is copied before the property is set, so ApplicationManifest names a
                // file already in the project folder.
                this.FileManager.CopyFile(dpiScalingManifestFilePath, this.project.ProjectFolderPath);
                this.TrySetApplicationManifest();
            }
            else
            {
                // With the flag off, any existing app.manifest item is removed instead of added.
                this.FileManager.EnsureProjectItemDeleted(ManifestName);
            }
        }

        /// <summary>
        /// Any exception, for example from a project without an ApplicationManifest property, is
        /// swallowed and leaves the copied file in place.
        /// </summary>
        private void TrySetApplicationManifest()
        {
            try
            {
                Property applicationManifestProperty = this.project.DteProject.Properties.Item("ApplicationManifest");
                applicationManifestProperty.Value = ManifestName;
            }
            catch { }
        }

        private string GetDPIScalingManifestFilePath()
        {
            // The manifest is taken from the folder of the installed main assembly; for example,
            // dir\Bin\main.dll gives dir\Bin\app.manifest.
            var installedAssemblyDirectory = Path.GetDirectoryName(this.MainAssemblyLoadInfo);
            var manifestFilePath = this.FileOperator.CombinePath(installedAssemblyDirectory, ManifestName);

            return manifestFilePath;
        }

        private bool GetShouldADddDPIScaingManifestFromProject(IProjectWrap projectWrap)
        {
            var result = false;

            try
            {
                var projectGlobals = projectWrap.DteProject.Globals;
                // A missing global, a thrown lookup or a value that bool.TryParse rejects all
                // leave result at false.
                bool.TryParse(projectGlobals["ShouldAddDPIScalingManifest"].ToString(), out result);
            }
            catch { }

            return result;
        }
    }
}
