/*
 * View model for the assembly configuration step. It gives its base an AssemblyNameConverter and
 * supplies distribution items built from the main assembly load information and the wizard
 * context.
 */
using System.Collections.Generic;
using Telerik.VSX;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Helpers;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.WinControls.VSX.Helpers;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
    internal class ConfigureAssemblyWizardViewModel : Telerik.VSX.Wizards.ViewModels.ConfigureAssemblyWizardViewModel
    {
        public ConfigureAssemblyWizardViewModel () : base(new AssemblyNameConverter())
        {

        }

		protected override IList<IDistributionItem> GetDistributionItems()
		{
            return DistributionItemsFactory.Create(MainAssemblyLoadInfo, this.WizardContext);
		}
	}
}
