/*
 * Removes distribution tokens whose version does not fit the target framework, using
 * WFTargetFrameworkChecker. Targets below .NET 4.0 keep only .NET 2.0 builds, and later targets
 * keep only .NET 4.0 builds.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.DistributionDiscovery;

namespace Telerik.WinControls.VSX.AssemblyDiscovery
{
     class WFTargetFrameworkDistributionFilter : TargetFrameworkDistributionFilter
     {
          public WFTargetFrameworkDistributionFilter(Version targetFramework)
               : base(targetFramework)
          {
          }

          public override bool ShouldRemoveItem(IList<DistributionToken> distributions, int itemIndex)
          {
               return !Telerik.WinControls.VSX.Helpers.WFTargetFrameworkChecker.CheckAssemblyMatchesFramework(distributions[itemIndex].Version, this.TargetFramework);
          }
     }
}
