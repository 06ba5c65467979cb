using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.VSX.VSPackage;
using Telerik.WinControls.VSX.ProjectConfigurators;
using Telerik.WizardFramework;

namespace Telerik.WinControls.VSX.TemplateProcessing
{
    /// <summary>
    /// The wizard of the suite's project template. Before Visual Studio makes the project, the
    /// new-project scenario collects the user's choices; once the project is made, the scenario's
    /// actions run on it.
    /// </summary>
    public class WFProjectTemplateWizard : WizardBase
    {
        /// <summary>
        /// The target framework Visual Studio's New Project dialog hands to the template, e.g. "4.8".
        /// </summary>
        private const string TargetFrameworkVersionKey = "$targetframeworkversion$";

        /// <summary>
        /// The theme of the chosen project type, for the template's files.
        /// </summary>
        private const string ThemeNameKey = "$ThemeName$";

        private NewProjectConfigurator configurator;
        private bool dataCollected;

        public override void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            var dte = (DTE)automationObject;
            var serviceProvider = new ServiceProvider(dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);

            this.configurator = new NewProjectConfigurator(serviceProvider, GetTargetFramework(replacementsDictionary), new PropertyDataDictionary());
            this.dataCollected = this.configurator.TryCollectData();

            if (this.dataCollected)
            {
                var themeName = this.configurator.GetPropertyData("ThemeName");
                replacementsDictionary[ThemeNameKey] = themeName == null ? string.Empty : (string)themeName.Value ?? string.Empty;
            }
        }

        /// <summary>
        /// A wizard the user cancelled leaves the project as the template made it.
        /// </summary>
        public override void ProjectFinishedGenerating(Project project)
        {
            if (this.dataCollected)
            {
                this.configurator.TryFinishProjectGeneration(project);
            }
        }

        private static Version GetTargetFramework(Dictionary<string, string> replacementsDictionary)
        {
            string value;
            Version version;
            if (replacementsDictionary.TryGetValue(TargetFrameworkVersionKey, out value) && Version.TryParse(value, out version))
            {
                return version;
            }

            return null;
        }
    }
}
