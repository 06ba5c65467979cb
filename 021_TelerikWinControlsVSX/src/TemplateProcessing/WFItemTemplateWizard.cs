using System.Collections.Generic;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.VSPackage;
using Telerik.WinControls.VSX.Helpers;

namespace Telerik.WinControls.VSX.TemplateProcessing
{
    /// <summary>
    /// The wizard of the suite's item templates: it adds nothing itself, it runs the control scenario
    /// the template names on the selected project.
    /// </summary>
    public class WFItemTemplateWizard : ItemTemplateWizardBase
    {
        /// <summary>
        /// The item name the user typed, without its extension.
        /// </summary>
        private const string ItemNameKey = "$safeitemname$";

        /// <summary>
        /// The template's own parameters: the folder of the scenario under ControlScenarios and its
        /// name.
        /// </summary>
        private const string ScenarioPathKey = "$ScenarioPath$";
        private const string ScenarioNameKey = "$ScenarioName$";

        protected override void LaunchScenarioManager(ServiceProvider serviceProvider, Dictionary<string, string> replacementsDictionary)
        {
            var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(serviceProvider);
            var scenarioManager = new WFScenarioManager(new WFWizardContext(projectWrap, serviceProvider));

            scenarioManager.Launch(serviceProvider, replacementsDictionary[ItemNameKey], replacementsDictionary[ScenarioPathKey], replacementsDictionary[ScenarioNameKey]);
        }
    }
}
