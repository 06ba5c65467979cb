/*
 * Upgrade distribution chooser that creates this product's distribution model. It passes all known
 * distributions to a DistributionTokenContainerFactory and returns the containers that the factory
 * makes.
 */
using System.Collections.Generic;
using Telerik.VSX;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;
using Telerik.VSX.Models;
using Telerik.VSX.ViewModels;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.Models;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
	internal class WFDistributionChooserUpgradeViewModel : DistributionChooserUpgradeViewModel
	{
		public WFDistributionChooserUpgradeViewModel(WizardContextUIComponentsBase context) : base(context)
		{

		}

		protected override IList<DistributionTokenContainer> GetDistributions()
		{
			// A new factory is made on each call, and nothing from it is kept after the call
			// returns.
			DistributionTokenContainerFactory factory = new DistributionTokenContainerFactory();

			return factory.Create(this.AllDistributions);
		}

		protected override DistributionModel CreateModel()
		{
			return new WFDistributionModel();
		}
	}
}
