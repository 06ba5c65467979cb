/*
 * Toolbox distribution chooser that creates this product's distribution model and returns the base
 * list of all distributions without filtering it further.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Models;
using Telerik.VSX.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.WinControls.VSX.Models;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
	internal class WFDistributionChooserToolboxViewModel : DistributionChooserToolboxViewModel
	{
		public WFDistributionChooserToolboxViewModel(WizardContext context) : base(context)
		{
		}

		protected override DistributionModel CreateModel()
		{
			// A new model is created on each call.
			return new WFDistributionModel();
		}

		protected override IList<DistributionToken> GetDistributions()
		{
			return base.AllDistributions;
		}
	}
}
