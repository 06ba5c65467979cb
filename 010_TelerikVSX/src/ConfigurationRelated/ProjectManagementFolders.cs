/*
 * Builds the fixed folder layout for project-management scenarios beneath an installation folder.
 * The constructor first computes the root, which is installationFolder plus ProjectManagement
 * unless overridden. It then creates one scenario path per named subfolder from that root, and
 * finally the Common template path. Every value is set once and is read-only to callers
 * afterwards.
 */
using System.IO;
using Telerik.VSX.ProjectConfiguration;

namespace Telerik.VSX.ConfigurationRelated
{
    /// <summary>
    /// Advanced: contains references to the install-time needed folders for a scenario
    /// </summary>
    public class ProjectManagementFolders
    {
        public ProjectManagementFolders(string installationFolder)
        {
            // Must run first, because CreatePath reads ProjectManagementFolder, which is null
            // until this assignment.
            this.ProjectManagementFolder = GetProjectManagementFolder(installationFolder);
            this.NewProject = this.CreatePath("NewProject");

            this.Convert = this.CreatePath("Convert");

            this.Configure = this.CreatePath("Configure");
            this.ConfigureDpl = this.CreatePath("ConfigureDpl");
            this.ConfigureToolBox = this.CreatePath("ConfigureToolBox");

            this.Upgrade = this.CreatePath("Upgrade");

            // For example, an installation folder X gives X\ProjectManagement\Common.
            this.CommonProjectTemplateFilesPath = Path.Combine(this.ProjectManagementFolder, "Common");
        }

        public ProjectManagementScenarioPath NewProject { get; private set; }

        public ProjectManagementScenarioPath Convert { get; private set; }

        public ProjectManagementScenarioPath Configure { get; private set; }
        public ProjectManagementScenarioPath ConfigureDpl { get; private set; }
        public ProjectManagementScenarioPath ConfigureToolBox { get; private set; }

        public ProjectManagementScenarioPath Upgrade { get; private set; }

        public string CommonProjectTemplateFilesPath { get; private set; }

        private string ProjectManagementFolder { get; set; }

        /// <summary>
        /// Called from the constructor, so an override runs before a derived class's constructor
        /// body.
        /// </summary>
        protected virtual string GetProjectManagementFolder(string installationFolder)
        {
            return Path.Combine(installationFolder, "ProjectManagement");
        }

        private ProjectManagementScenarioPath CreatePath(string scenarioFolderName)
        {
            return new ProjectManagementScenarioPath(this.ProjectManagementFolder, scenarioFolderName);
        }
    }
}
