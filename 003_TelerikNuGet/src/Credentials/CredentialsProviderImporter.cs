/*
 * Discovers credential providers through MEF composition and exposes them as lazy imports. The
 * constructor builds an aggregate catalog from this assembly plus any catalogs the caller passes,
 * then composes this instance to fill ImportedProviders. ClearCredentialProvidersCache walks those
 * imports and asks each provider to drop its cached credentials.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using NuGet.Packaging;
using Telerik.NuGet.Logging;

namespace Telerik.NuGet.Credentials
{
    public class CredentialsProviderImporter
    {
        private readonly ErrorLogger logger;
        private readonly IEnumerable<ComposablePartCatalog> catalogs;
        /// <summary>
        /// Kept for the importer's lifetime, because the Lazy imports create their provider
        /// instances from this container.
        /// </summary>
        private CompositionContainer container;

        /// <summary>
        /// Receives every export of the provider contract from all catalogs. If the same assembly
        /// is reachable through two catalogs, its provider is imported twice.
        /// </summary>
        [ImportMany(typeof(ITelerikCredentialsProvider))]
        public IEnumerable<Lazy<ITelerikCredentialsProvider>> ImportedProviders { get; set; }

        public CredentialsProviderImporter()
            : this(new List<ComposablePartCatalog>(), new BaseErrorLogger())
        {
        }

        public CredentialsProviderImporter(ErrorLogger logger)
            : this(new List<ComposablePartCatalog>(), logger)
        {
        }

        public CredentialsProviderImporter(IEnumerable<ComposablePartCatalog> catalogs, ErrorLogger logger)
        {
            this.logger = logger;
            this.catalogs = catalogs;
            this.Initialize();
        }

        public void ClearCredentialProvidersCache()
        {
            foreach (var credentialProvider in this.ImportedProviders)
            {
                // Reading Value creates any provider that has not been instantiated yet, just so
                // its cache can be cleared.
                credentialProvider.Value.InvalidateCredentialsCache();
            }
        }
        private void Initialize()
        {
            AggregateCatalog catalog = new AggregateCatalog();
            try
            {
                catalog.Catalogs.Add(new AssemblyCatalog(typeof(CredentialsProviderImporter).Assembly));
                // Caller catalogs are added after this assembly's catalog, so their providers are
                // imported alongside the built-in one and do not replace it.
                catalog.Catalogs.AddRange(this.catalogs);

                this.container = new CompositionContainer(catalog);
                this.container.ComposeParts(this);
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown, so composition errors make the
                // constructor throw.
                this.logger.LogError(ex, "VSExtensions", "NugetConfigurationError");
                throw;
            }
        }
    }
}
