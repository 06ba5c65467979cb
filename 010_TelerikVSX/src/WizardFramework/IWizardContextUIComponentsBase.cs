using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.WizardFramework
{
    /// <summary>
    /// The wizard context of a product's wizards: the product, its releases' metadata and the log.
    /// </summary>
    public interface IWizardContextUIComponentsBase : IAdvancedWizardContext
    {
        DistributionInfo DistributionInfo { get; }

        ProductInfo ProductInfo { get; }

        ILogService LogService { get; }
    }
}
