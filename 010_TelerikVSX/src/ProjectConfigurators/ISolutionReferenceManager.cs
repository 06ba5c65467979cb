using System;
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.ProjectConfigurators
{
    /// <summary>
    /// Points a project's references at the distribution copied into its solution.
    /// </summary>
    public interface ISolutionReferenceManager
    {
        /// <summary>
        /// Copies the distribution into the solution when needed and gives the references in the
        /// copy that stand for the given ones.
        /// </summary>
        IList<string> CreateSolutionBasedReferences(IAssemblyWrap rootAssembly, IList<string> assemblyReferences, DistributionInfo distributionInfo, Guid projectGuid);

        /// <summary>
        /// Records that the project no longer uses a distribution of the solution.
        /// </summary>
        void CleanSolutionReferenceDependencies(Guid projectGuid);
    }
}
