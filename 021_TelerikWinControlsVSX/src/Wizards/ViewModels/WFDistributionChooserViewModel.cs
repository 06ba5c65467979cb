/*
 * Distribution chooser for this product that creates its distribution model and filters
 * distributions with a WFAssemblyFilter built for the chooser's target framework.
 */
using Telerik.VSX.Filtering;
using Telerik.VSX.Models;
using Telerik.VSX.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.Models;
using Telerik.VSX.DistributionListing.DistributionDiscovery;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
	internal class WFDistributionChooserViewModel : DistributionChooserViewModel
	{
		#region Constructor

		public WFDistributionChooserViewModel(WizardContextUIComponentsBase context)
			: base (context)
		{
		}

		#endregion

		#region Abstract override implementations

		protected override DistributionModel CreateModel()
		{
			return new WFDistributionModel();
		}

        protected override CompositeFilter<DistributionToken> CreateDistributionFilter()
        {
            // TargetFramework is read when this method runs, and a new filter is returned on each
            // call.
            return new WFAssemblyFilter(this.TargetFramework);
        }
		#endregion
	}
}
