/*
 * Groups DistributionToken instances that share one distribution identity: version, kind,
 * configuration and root folder, all fixed at construction. Tokens are appended through Add.
 * Equality looks only at those four identity values and never at the tokens, which lets the
 * factory use a new, empty container as a lookup key.
 */
using System.Collections.Generic;
using Telerik.VSX.Helpers;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    public class DistributionTokenContainer : IDistributionToken
    {
        private IList<DistributionToken> distributionTokens;

        public DistributionTokenContainer(System.Version version, DistributionKind kind, DistributionConfiguration configuration, string distributionRootPath)
        {
            this.Version = version;
            this.Kind = kind;
            this.Configuration = configuration;
            this.DistributionRootPath = distributionRootPath;
        }

        public System.Version Version
        {
            get;
            private set;
        }

        public DistributionKind Kind
        {
            get;
            private set;
        }

        /// <summary>
        /// Decided by the first token's load information alone; an empty container reports false.
        /// </summary>
        public bool IsLIB
        {
            get
            {
                if (this.DistributionTokens.Count > 0)
                {
                    return InternalBuildMarker.CheckFileBelongsToInternalBuild(this.DistributionTokens[0].GetLoadInformation());
                }
                return false;
            }
        }

        public DistributionConfiguration Configuration
        {
            get;
            private set;
        }

        public string DistributionRootPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Created lazily; Add and this getter share one list, so tokens added through either are
        /// visible to both.
        /// </summary>
        public IList<DistributionToken> DistributionTokens
        {
            get
            {
                if (distributionTokens == null)
                {
                    distributionTokens = new List<DistributionToken>();
                }

                return distributionTokens;
            }
        }

        public void Add(DistributionToken distributionToken)
        {
            this.DistributionTokens.Add(distributionToken);
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", this.Version, this.Configuration, this.Kind);
        }

        public override bool Equals(object o)
        {
            var other = o as DistributionTokenContainer;
            if (other == null)
            {
                return false;
            }

            // The root path comparison is ordinal and case-sensitive, so "C:\Lib" and "c:\lib"
            // form separate groups.
            return this.Version == other.Version && this.Kind == other.Kind && this.Configuration == other.Configuration && this.DistributionRootPath == other.DistributionRootPath;
        }

        /// <summary>
        /// Every instance hashes to the same value; this agrees with Equals for any pair, but
        /// hash-based collections then compare each entry through Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
    }
}
