/*
 * Compares the designer assemblies that the distribution constraints require in the GAC, for this
 * distribution's version, against the distribution's items and the GAC contents. The required list
 * is fetched lazily and shared by both public queries. One query returns required names that no
 * distribution item has. The other returns distribution items that are required but whose exact
 * full name is not found among the GAC entries.
 */
using System.Collections.Generic;
using System.Reflection;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Helpers.GlobalAssemblyCache;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.Helpers
{
    internal class DesignAssemblyGacHelper
    {
        private IList<string> designAssembliesRequiredInGAC;
        private Distribution distribution;
        private IDistributionConstraints distributionConstraints;

        public DesignAssemblyGacHelper(Distribution distribution, IDistributionConstraints distributionConstraints)
        {
            this.distribution = distribution;
            this.distributionConstraints = distributionConstraints;
        }

        /// <summary>
        /// Virtual so a subclass can supply another cache; by default the shared AssemblyCache
        /// instance is used.
        /// </summary>
        protected virtual IAssemblyCacheInterface AssemblyCache
        {
            get
            {
                return global::Telerik.VSX.Helpers.GlobalAssemblyCache.AssemblyCache.Instance;
            }
        }

        protected virtual IDistributionConstraints DistributionConstraints 
        {
            get
            {
                return this.distributionConstraints;
            }
        }

        /// <summary>
        /// The constraints are asked on first access and the result is reused. A null result would
        /// be fetched again on the next access.
        /// </summary>
        private IList<string> DesignAssembliesRequiredInGAC
        {
            get
            {
                if (designAssembliesRequiredInGAC == null)
                {
                    designAssembliesRequiredInGAC = this.GetDesignerAssembliesRequiredInGAC();
                }

                return designAssembliesRequiredInGAC;
            }
        }

        public IList<string> GetDesignerAssembliesMissingFromDistribution()
        {
            // A copy is taken so removals below do not alter the cached required list.
            IList<string> designersMissingFromDistribution = new List<string>(this.DesignAssembliesRequiredInGAC);

            global::Telerik.VSX.DistributionListing.DistributionItemList distributionItems = this.distribution.Items;
            foreach (IDistributionItem distributionItem in distributionItems)
            {
				AssemblyName distributionAssemblyName = distributionItem.AssemblyWrap.AssemblyName;
                // Matching uses the simple name only, so any version of the assembly satisfies it.
                // List.Remove drops one occurrence per matching item.
                if (designersMissingFromDistribution.Contains(distributionAssemblyName.Name))
                {
                    designersMissingFromDistribution.Remove(distributionAssemblyName.Name);
                }
            }

            return designersMissingFromDistribution;
        }

        public List<AssemblyWrap> GetDesignerAssembliesMissingFromGAC()
        {
            var list = new List<AssemblyWrap>();
            DistributionItemList distributionItems = this.distribution.Items;
            foreach (IDistributionItem item in distributionItems)
            {
                AssemblyName assemblyName = item.AssemblyWrap.AssemblyName;
                // Requirement is checked by simple name, but GAC presence by full name, so a
                // different version in the GAC still counts as missing.
                if (this.DesignAssembliesRequiredInGAC.Contains(assemblyName.Name) &&
                    !this.IsAssemblyInGAC(assemblyName.FullName))
                {
                    list.Add(item.AssemblyWrap);
                }
            }

            return list;
        }

        private IList<string> GetDesignerAssembliesRequiredInGAC()
        {
            return this.DistributionConstraints.GetDesignersRequiredInGac(this.distribution.Version);
        }

        private bool IsAssemblyInGAC(string assemblyFullName)
        {
            AssemblyName assemblyName = new AssemblyName(assemblyFullName);
            var all = this.AssemblyCache.AllGacEntries;
            foreach (string gacEntry in all)
            {
                // The prefix test is only a quick filter; "Foo" also matches an entry for
                // "FooBar". The full-name comparison below decides.
                if (gacEntry.StartsWith(assemblyName.Name))
                {
                    AssemblyName fullName = new AssemblyName(gacEntry);
                    // The full name includes version, culture and public key token, so all of them
                    // must match.
                    if (fullName.FullName == assemblyName.FullName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
