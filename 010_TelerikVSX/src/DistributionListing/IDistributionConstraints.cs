using System;
using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// The rules a release's metadata sets on its assemblies and their designers.
    /// </summary>
    public interface IDistributionConstraints
    {
        /// <summary>
        /// Gets the designer assemblies of the release that must be in the GAC.
        /// </summary>
        IList<string> GetDesignersRequiredInGac(Version distributionVersion);

    }
}
