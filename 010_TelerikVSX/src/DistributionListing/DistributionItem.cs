using System.Collections.Generic;
using System.Reflection;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Implements distribution item.
    /// </summary>
    class DistributionItem : IDistributionItem
    {
        private byte[] publicKeyToken;
        /// <summary>
        /// A separate flag is kept because GetPublicKeyToken can return null, which would otherwise
        /// cause the token to be read again on each access.
        /// </summary>
        private bool publicKeyTokenSet = false;
        private IList<IDistributionItem> providers;
        private IList<IDistributionItem> consumers;
        private IList<AssemblyName> distributionWidePrerequisites;
        private Telerik.VSX.Internal.Assembly.IAssemblyLoader assemblyLoader;

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionItem"/> class.
        /// </summary>
        /// <param name="assemblyWrap">The assembly wrap.</param>
        /// <param name="description">The description.</param>
        public DistributionItem(AssemblyWrap assemblyWrap, string description, IDistribution distribution)
            : this(assemblyWrap, description, new AssemblyLoader(), distribution)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionItem"/> class.
        /// </summary>
        /// <param name="assemblyWrap">The assembly wrap.</param>
        /// <param name="description">The description.</param>
        /// <param name="assemblyLoader">The assembly loader.</param>
        public DistributionItem(AssemblyWrap assemblyWrap, string description, IAssemblyLoader assemblyLoader, IDistribution distribution)
        {
            this.AssemblyWrap = assemblyWrap;
            this.Description = description;
            this.assemblyLoader = assemblyLoader;
            this.Distribution = distribution;
        }

        /// <summary>
        /// Gets the assembly wrap.
        /// </summary>
        /// <value>The assembly wrap.</value>
        public AssemblyWrap AssemblyWrap { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; private set; }

        public IDistribution Distribution { get; private set; }

        /// <summary>
        /// Gets the context distribution prerequisites.
        /// </summary>
        /// <value>The context distribution prerequisites.</value>
        public IList<System.Reflection.AssemblyName> DistributionWidePrerequisites
        {
            get
            {
                if (this.distributionWidePrerequisites == null)
                {
                    // Computed once; it loads the assembly, which may fail if the load information
                    // is invalid.
                    this.distributionWidePrerequisites = this.GetFilteredPrerequisites();
                }

                return this.distributionWidePrerequisites;
            }
        }

        /// <summary>
        /// Gets the providers of references that are required by this item.
        /// List of providers can modified.
        /// </summary>
        public IList<IDistributionItem> Providers
        {
            get
            {
                if (this.providers == null)
                {
                    // Created on first access and filled by callers that link the items together.
                    this.providers = new List<IDistributionItem>();
                }

                return this.providers;
            }
        }

        /// <summary>
        /// Gets the consumers of references that are provided by this item.
        /// List of consumers can modified.
        /// </summary>
        public IList<IDistributionItem> Consumers
        {
            get
            {
                if (this.consumers == null)
                {
                    this.consumers = new List<IDistributionItem>();
                }

                return this.consumers;
            }
        }

        private byte[] PublicKeyToken
        {
            get
            {
                if (!this.publicKeyTokenSet)
                {
                    this.publicKeyTokenSet = true;
                    this.publicKeyToken = this.AssemblyWrap.AssemblyName.GetPublicKeyToken();
                }

                return this.publicKeyToken;
            }
        }

        /// <summary>
        /// Returns if this reference is a reference of the same distribution as the analysed item.
        /// </summary>
        /// <returns>True if this reference is a reference of the same distribution as the analysed item.</returns>
        public virtual bool IsOfSameDistribution(AssemblyName assemblyName)
        {
            bool result = false;
            // Without an owning distribution no reference counts as its own, so the prerequisites
            // become empty.
            if (Distribution != null)
            {
                // Version comparison is requested, so references to another version of the suite
                // are excluded.
                result = Distribution.CheckAssemblyConforms(assemblyName, true);
            }

            return result;
        }

        bool IDistributionItem.IsConsumerOf(IDistributionItem potentialProvider)
        {
            return this.IsConsumerOf(potentialProvider);
        }

        protected virtual bool IsConsumerOf(IDistributionItem potentialProvider)
        {
            foreach (var assemblyName in DistributionWidePrerequisites)
            {
                // Only simple names are compared here; token and version were already checked when
                // the prerequisites were filtered.
                if (potentialProvider.AssemblyWrap.AssemblyName.Name == assemblyName.Name)
                {
                    return true;
                }
            }

            return false;
        }


        protected virtual List<AssemblyName> GetReferencedAssemblies()
        {
            // Reflection-only loading from a shadow copy reads the references without running the
            // assembly's code.
            System.Reflection.Assembly assembly = assemblyLoader.ReflectionOnlyLoadFromShadowCopy(AssemblyWrap.LoadInformation);
            var arrayReferences = assembly.GetReferencedAssemblies();
            return new List<AssemblyName>(arrayReferences);
        }

        private IList<AssemblyName> GetFilteredPrerequisites()
        {
             List<AssemblyName> assemblyReferences = this.GetReferencedAssemblies();

            // Iterating backwards keeps indices valid during removal.
            for (int i = assemblyReferences.Count - 1; i >= 0; i--)
            {
                AssemblyName assemblyReference = assemblyReferences[i];
                if (!this.IsOfSameDistribution(assemblyReference))
                {
                    assemblyReferences.RemoveAt(i);
                    continue;
                }
            }

            // The list is returned read-only so cached prerequisites cannot be changed by callers.
            return assemblyReferences.AsReadOnly();
        }

    }
}
