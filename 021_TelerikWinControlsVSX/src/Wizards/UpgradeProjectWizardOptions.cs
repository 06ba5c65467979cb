/*
 * Wizard options page for upgrading a project, which pairs its view model with its UI type. It
 * adds three hooks: one creates the UI, one checks the registry for existing toolbox items, and
 * one builds the assembly filter for a target framework. The page is marked valid as soon as it is
 * constructed.
 */
using System;
using System.Xaml;
using System.Windows;
using System.Windows.Controls;

using Telerik.VSX;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;
using Telerik.VSX.Helpers;
using Telerik.VSX.Wizards;
using Telerik.VSX.Wizards.UI;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.Registry;


namespace Telerik.WinControls.VSX.Wizards
{
    internal class UpgradeProjectWizardOptions : UpgradeProjectWizardOptionsWithToolbox<UpgradeProjectWizardOptionsViewModel, UpgradeProjectWizardOptionsUI>
    {
        public UpgradeProjectWizardOptions (FieldInfo fieldInfo) : base(fieldInfo)
        {
            // Valid from construction, so the page does not wait on any input to report a valid
            // state.
            this.SetValidState(true);
        }

        protected override IWizardControlUI CreateUI()
        {
            return new UpgradeProjectWizardOptionsUI();
        }

        protected override bool ToolBoxItemsArePresent(string mainLoadInformation, string dteVersion)
        {
            // The load information is first turned into a full assembly name, because the registry
            // check is keyed by that name together with the Visual Studio version.
            string assemblyName = new AssemblyWrap(mainLoadInformation).AssemblyName.FullName;
            bool result = Registry.CheckVisualStudioToolboxItems(dteVersion, assemblyName);
            return result;
        }          

        protected override CompositeFilter<DistributionToken> CreateFilter(Version targetFrameworkVersion)
        {
            // A new filter is built on every call from the framework version passed in.
            return new WFAssemblyFilter(targetFrameworkVersion);
        }
    }
}
