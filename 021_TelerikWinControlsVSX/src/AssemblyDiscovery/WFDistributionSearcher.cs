/*
 * Supplies the distribution searcher with WinForms settings: the installation key name, the Bin
 * and Bin40 folders to scan, and the identifying assembly name. SearchInfo and
 * DistributionTokenFactory are both created on first access and reused afterwards. The factory is
 * built from SearchInfo, so the two share one settings instance.
 */
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.WinControls.VSX.AssemblyDiscovery
{
    /// <summary>
    /// Represents a service that can be used in a distribution context to search for available distributions and provide them in a uniform way.
    /// </summary>
    class WFDistributionSearcher : DistributionSearcher
    {
        private DistributionSearchInfo searchInfo;

        public WFDistributionSearcher()
        {
        }
        
          #region Overrides

        internal override string LastSelectedMiscDistributionPath
        {
            get
            {
                // A new configuration object is created on every read, so the stored value is
                // reread rather than cached.
                var configuration = new Configuration.WFConfiguration();
                return configuration.LastSelectedMiscAssembly;
            }
        }


        WFDistributionTokenFactory distributionTokenFactory;
        
        internal override DistributionTokenFactory DistributionTokenFactory
        {
            get
            {
                if (this.distributionTokenFactory == null)
                {
                    // Reading SearchInfo here creates it if needed, so the factory always receives
                    // the same settings object the searcher uses.
                    this.distributionTokenFactory = new WFDistributionTokenFactory(this.SearchInfo);
                }

                return this.distributionTokenFactory;
            }
        }

        protected override DistributionSearchInfo SearchInfo
        {
            get
            {
                if (this.searchInfo == null)
                {
                    this.searchInfo = new DistributionSearchInfo
                    {
                        ProductInstallationKeyName = @"RadControlsForWinForms",
                        BinaryFileFolderNames = { "Bin", "Bin40" },
                        DistributionIdentifierAssemblyNames = { "Telerik.WinControls" },
                    };
                }

                return this.searchInfo;
            }
        }

        #endregion Override
    }
}
