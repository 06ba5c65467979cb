/*
 * Declares the operations a distributions context performs on single solution distributions:
 * creating one for a root assembly and project, loading and saving its definition file, finding
 * one by root assembly, and ensuring its source path.
 */
namespace Telerik.VSX.SolutionManagement
{
    using System;
    using System.Collections.Generic;
    using Telerik.VSX.DistributionListing.Serialization;
    using Telerik.VSX.Internal.Assembly;

    /// <summary>
    /// Creates, reads and writes the distributions copied into a solution.
    /// </summary>
    public interface ISolutionDistributionOperator
    {
        SolutionDistribution CreateSolutionDistribution(IAssemblyWrap rootAssembly, DistributionInfo distributionInfo, Guid projectGuid);

        SolutionDistribution LoadSolutionDistribution(string distributionFilePath, DistributionInfo distributionInfo);

        void SaveSolutionDistribution(string distributionFilePath, SolutionDistribution solutionDistribution);

        /// <summary>
        /// SolutionDistributionsContext reads a null result as no match and then creates a new
        /// distribution.
        /// </summary>
        SolutionDistribution GetDistributionByRootAssembly(IList<SolutionDistribution> distributions, IAssemblyWrap rootAssembly);

        void EnsureDistributionSourcePath(SolutionDistribution distribution, IAssemblyWrap assemblyWrap);
    }
}
