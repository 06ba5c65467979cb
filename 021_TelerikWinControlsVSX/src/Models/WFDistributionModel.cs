/*
 * Supplies the WinForms-specific parts of the distribution model: a WinForms distribution searcher
 * and "Telerik.WinControls" as the main assembly file name.
 */
namespace Telerik.WinControls.VSX.Models
{
    using Telerik.VSX.DistributionListing.DistributionDiscovery;
    using Telerik.VSX.Models;
    using Telerik.WinControls.VSX.AssemblyDiscovery;

    internal class WFDistributionModel : DistributionModel
    {
        public override DistributionSearcher CreateDistributionSearcher()
        {
            return new WFDistributionSearcher();
        }

        public override string GetMainAssemblyFileName()
        {
            return "Telerik.WinControls";
        }
    }
}
