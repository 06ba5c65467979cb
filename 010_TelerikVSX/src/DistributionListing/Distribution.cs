using System;
using System.Linq;
using System.Reflection;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Represents a distribution.
    /// </summary>
    public abstract class Distribution : IDistribution
    {
        private DistributionItemList items;
        private AssemblyWrap rootAssembly;

        /// <summary>
        /// Creates new instance of the <see cref="Distribution"/> class.
        /// </summary>
        /// <param name="distributionInfo">Distribution specific information.</param>
        public Distribution(DistributionInfo distributionInfo)
        {
            this.DistributionInfo = distributionInfo;
        }

        /// <summary>
        /// Gets list of distribution items.
        /// </summary>
        public virtual DistributionItemList Items
        {
            get
            {
                // Built once on first access; PopulateItems must fill the list before integrity is
                // ensured.
                if (this.items == null)
                {
                    this.items = new DistributionItemList();
                    this.PopulateItems(this.items);
                    this.items.EnsureIntegrity();
                }

                return this.items;
            }
        }

        /// <summary>
        /// Gets the distribution version.
        /// </summary>
        public virtual Version Version
        {
            get
            {
                // The version always comes from the root assembly, which is created on first use.
                return this.RootAssembly.AssemblyName.Version;
            }
        }

        /// <summary>
        /// Gets root assembly of the disitribution.
        /// </summary>
        public virtual AssemblyWrap RootAssembly
        {
            get
            {
                if (this.rootAssembly == null)
                {
                    this.rootAssembly = this.CreateRootAssembly();
                }

                return this.rootAssembly;
            }
        }

        protected DistributionInfo DistributionInfo { get; private set; }

        /// <summary>
        /// Checks if specified assembly conforms.
        /// </summary>
        /// <param name="assemblyName">Assembly to check.</param>
        /// <param name="compareVersions">if set to <c>true</c> conformation includes version comparison; otherwise, version comparison checking is skipped.</param>
        /// <returns>
        /// True if assembly conforms; otherwise, false.
        /// </returns>
        public virtual bool CheckAssemblyConforms(AssemblyName assemblyName, bool compareVersions)
        {
            if (assemblyName == null)
                return false;

            // Assemblies are tied to the distribution by a matching public key token; a token-less
            // assembly matches only a token-less root, depending on how the comparison treats
            // empty arrays.
            if (!CheckAssemblyNamePublicKeyTokenEqualsWithRoot(assemblyName))
                return false;

            // With compareVersions, the full four-part version must equal the root's exactly.
            if (compareVersions && !CheckAssemblyNameVersionEqualsWithRoot(assemblyName))
                return false;

            return true;
        }

        /// <summary>
        /// Checks if the assembly name has similar public key token with the root.
        /// </summary>
        /// <param name="assemblyName">Assembly name to check.</param>
        /// <returns>True if public key token is similar; otherwise, false</returns>
        protected bool CheckAssemblyNamePublicKeyTokenEqualsWithRoot(AssemblyName assemblyName)
        {
            byte[] assemblyPublicKeyToken = assemblyName.GetPublicKeyToken();
            if (!ByteArrayComparison.CheckByteArraysEqual(
                assemblyPublicKeyToken,
                this.RootAssembly.AssemblyName.GetPublicKeyToken()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the assembly name has similar version with the root.
        /// </summary>
        /// <param name="assemblyName">Assembly name to check.</param>
        /// <returns>True if versions are similar; otherwise, false.</returns>
        protected bool CheckAssemblyNameVersionEqualsWithRoot(AssemblyName assemblyName)
        {
            // System.Version's != operator compares by value, so equal versions in different
            // instances count as equal.
            if (assemblyName.Version != this.RootAssembly.AssemblyName.Version)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Populates the distrubition items.
        /// </summary>
        /// <param name="items">The distribution items.</param>
        protected abstract void PopulateItems(DistributionItemList items);

        /// <summary>
        /// Creates the root assembly of the distribution.
        /// </summary>
        /// <returns>Root assembly.</returns>
        protected abstract AssemblyWrap CreateRootAssembly();

        /// <summary>
        /// Checks whether the specified assembly belongs to the additional components slepct list, defined in the distribution info.
        /// </summary>
        /// <param name="assemblyName">The assembly name.</param>
        /// <returns>True, if the specified assembly complies to the assemblyName in the additional components slepct list.</returns>
        protected virtual bool CheckIsAssemblyAdditional(AssemblyName assemblyName)
        {
            if (assemblyName == null || this.DistributionInfo == null)
                return false;

            // The release is looked up by the root assembly version, so reaching this may create
            // the root assembly.
            ComponentReleaseInfo releaseInfo = this.DistributionInfo.FindReleaseByVersion(this.Version);
            if (releaseInfo == null)
                return false;
            if (releaseInfo.AdditionalComponents == null)
                return false;

            // Component names are compared to the simple assembly name exactly and with case
            // sensitivity.
            var component = releaseInfo.AdditionalComponents.Components
                .FirstOrDefault(c => c.AssemblyName == assemblyName.Name);

            bool componentExsits = (component != null);
            return componentExsits;
        }

        /// <summary>
        /// Creates instance of AssemblyWrap.
        /// </summary>
        /// <param name="assemblyLoadInformation">Assembly load informations.</param>
        /// <param name="assemblyName">Assembly name.</param>
        /// <returns>Instance of AssemblyWrap.</returns>
        protected virtual AssemblyWrap CreateAssemblyWrap(string assemblyLoadInformation, AssemblyName assemblyName)
        {
            return new AssemblyWrap(assemblyLoadInformation, assemblyName);
        }
    }
}
