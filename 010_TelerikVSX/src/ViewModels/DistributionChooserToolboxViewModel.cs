/*
 * Binds the distribution chooser base to DistributionToken items; subclasses add the rest, and the
 * constructor only forwards the context.
 */
using Telerik.VSX.DistributionListing.DistributionDiscovery;

namespace Telerik.VSX.ViewModels
{
    internal abstract class DistributionChooserToolboxViewModel : DistributionChooserViewModelBase<DistributionToken>
    {
        public DistributionChooserToolboxViewModel(WizardEngine.WizardContext context)
            : base(context)
        {
        }
    }
}
