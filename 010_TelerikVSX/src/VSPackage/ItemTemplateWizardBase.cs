/*
 * Lets an item template wizard hand control to a subclass-supplied scenario manager. RunStarted
 * casts the automation object to DTE, wraps it as an OLE service provider, and passes it with the
 * template's replacement tokens to LaunchScenarioManager.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.Helpers;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.Shell.Helpers;

namespace Telerik.VSX.VSPackage
{
    public abstract class ItemTemplateWizardBase : WizardBase
    {
        protected abstract void LaunchScenarioManager(ServiceProvider serviceProvider, Dictionary<string, string> replacementsDictionary);

        public override void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, Microsoft.VisualStudio.TemplateWizard.WizardRunKind runKind, object[] customParams)
        {
            var automationService = (DTE)automationObject;
            var serviceProvider = new ServiceProvider(automationService as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);

            this.LaunchScenarioManager(serviceProvider, replacementsDictionary);
        }

        /// <summary>
        /// Every file path offered by the template is refused.
        /// </summary>
        protected override bool ShouldAddProjectItem(string filePath)
        {
            return false;
        }
    }
}
