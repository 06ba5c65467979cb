/*
 * Builds a distribution from the main assembly load string and the wizard context's distribution
 * info and metadata, then returns only its items whose assemblies count as control assemblies.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.WizardFramework;

namespace Telerik.WinControls.VSX.Helpers
{
    using System.Linq;

    internal class DistributionItemsFactory
    {
        public static IList<IDistributionItem> Create(string mainAssemblyLoadInfo, WizardContextUIComponentsBase wizardContext)
        {
            var distributionCreator = new DistributionFactory();
            var distribution = distributionCreator.CreateDistribution(mainAssemblyLoadInfo, wizardContext.DistributionInfo, wizardContext.DistributionMetadata);
            var assemblyControlLister = new WFAssemblyControlLister();
            // An item is kept when its assembly is the main WinControls assembly or is not
            // reported as a theme assembly.
            var filteredAssemblyControls = from i in distribution.Items
                                           where assemblyControlLister.IsAssemblyControl(i.AssemblyWrap)
                                           select i;
            return filteredAssemblyControls.ToList();
        }
    }
}
