/*
 * View model for the assembly conversion step. It gives its base an AssemblyNameConverter, a
 * distribution chooser bound to the wizard context, and distribution items built from the main
 * assembly load information.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.ViewModels;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.Helpers;
using Telerik.VSX.Helpers;


namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
	internal class ConvertAssemblyWizardViewModel : Telerik.VSX.Wizards.ViewModels.ConvertAssemblyWizardViewModel
	{
        public ConvertAssemblyWizardViewModel () : base(new AssemblyNameConverter())
        { 
        
        }

        protected override DistributionChooserViewModel CreateDistributionChooserViewModel()
        {
            // A new chooser is made on each call and bound to the WizardContext as it is at that
            // moment.
            return new WFDistributionChooserViewModel(this.WizardContext);
        }

		protected override IList<IDistributionItem> GetDistributionItems()
		{
			return DistributionItemsFactory.Create(this.MainAssemblyLoadInfo, this.WizardContext);
		}
	}
}
