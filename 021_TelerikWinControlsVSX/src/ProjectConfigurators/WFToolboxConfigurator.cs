/*
 * Configures the Visual Studio toolbox for WinForms controls. The base class receives a wizard
 * context built with a null project, together with the toolbox icon and background. The
 * constructor then registers the control types with the resolver.
 */
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.UI;

namespace Telerik.WinControls.VSX.ProjectConfigurators
{
    using System;
    using EnvDTE;

    using Telerik.VSX.WizardEngine.UI;

    internal class WFToolboxConfigurator : ToolboxConfiguratorBase
    {
        public WFToolboxConfigurator(IServiceProvider serviceProvider)
    : base(serviceProvider, new WFWizardContext(null, serviceProvider), ProjectResources.ConfigureToolbox, ProjectResources.WizardFormBackground)
        {
            WFControlResolverPopulator.PopulateControlResolver();
        }

        protected override string GetLatestToolboxAssemblyLoadInfo()
        {
            var itemSeeker = new ToolboxItemsSeeker(Context.DTE);
            // Looks up the newest load string of "Telerik.WinControls" among toolbox items through
            // the context's DTE.
            return itemSeeker.GetLatestAssemblyLoadInfo("Telerik.WinControls");
        }

        protected override IWizardUI CreateWizardForm(string title, string header, string icon, string background)
        {
            // Toolbox forms use the base class help link and the same "RCWF" argument as the
            // project wizards.
            return WizardForm.Create(title, header, icon, background, HelpLink, "RCWF");
        }

    }
}
