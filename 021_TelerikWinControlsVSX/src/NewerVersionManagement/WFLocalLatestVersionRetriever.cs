/*
 * Fills in the three factory hooks of the local latest-version retriever: the WinForms
 * distribution searcher, product info from WFProductInfo.Get, and a new user settings object.
 */
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.UserSettings;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.UserSettings;

namespace Telerik.WinControls.VSX.NewerVersionManagement
{
    public class WFLocalLatestVersionRetriever : LocalLatestVersionRetriever
    {
        protected override DistributionSearcher CreateDistributionSearcher()
        {
            return new WFDistributionSearcher();
        }

        protected override ProductInfo CreateProductInfo()
        {
            return WFProductInfo.Get();
        }

        protected override GeneralUserSettings CreateUserSettings()
        {
            // The name is qualified because a bare UserSettings here would resolve to the
            // enclosing UserSettings namespace rather than the class.
            return new UserSettings.UserSettings();
        }
    }
}
