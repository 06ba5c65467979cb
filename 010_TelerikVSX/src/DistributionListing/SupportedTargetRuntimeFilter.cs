/*
 * Rejects an assembly whose target runtime is empty or newer than the given maximum.
 */
using System;
using Telerik.VSX.Internal;

namespace Telerik.VSX.DistributionListing
{
    internal class SupportedTargetRuntimeFilter : IAssemblyFilter
    {
        private Version maxSupportedTargetFramework;

        public SupportedTargetRuntimeFilter(Version maxSupportedTargetFramework)
        {
            this.maxSupportedTargetFramework = maxSupportedTargetFramework;
        }

        public bool IsAssemblyFiltered(Telerik.VSX.Internal.Assembly.AssemblyWrap assemblyWrap)
        {
            // With a maximum of 4.0, an assembly targeting 4.5 is filtered while one targeting 4.0
            // is kept, because equal versions pass.
            if (assemblyWrap.TargetRuntime == TargetFrameworkConstants.EmptyTargetFrameworkVersion ||
                assemblyWrap.TargetRuntime > this.maxSupportedTargetFramework)
            {
                return true;
            }

            return false;
        }
    }
}
