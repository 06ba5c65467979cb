/*
 * Splits a flat token list into containers, one for each distinct combination of cut version,
 * kind, configuration and root folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    public class DistributionTokenContainerFactory
    {
        /// <summary>
        /// Containers appear in the order their first token was met, and each keeps its tokens in
        /// input order; matching is a linear search over the containers built so far.
        /// </summary>
        public IList<DistributionTokenContainer> Create(IList<DistributionToken> distributionTokens)
        {
            var result = new List<DistributionTokenContainer>();

            foreach (var distributionToken in distributionTokens)
            {
                // Only major.minor.build go into the key, so tokens that differ only in revision
                // share a container.
                var version = new System.Version(distributionToken.Version.Major, distributionToken.Version.Minor, distributionToken.Version.Build);
                var distributionRootPath = this.GetDistributionRootPath(distributionToken.GetLoadInformation());

                // A container is built for every token but kept only when no equal one exists;
                // otherwise it serves only as the comparison key.
                var container = new DistributionTokenContainer(version, distributionToken.Kind, distributionToken.Configuration, distributionRootPath);

                var targetContainer = result.FirstOrDefault(c => container.Equals(c));

                if (targetContainer == null)
                {
                    result.Add(container);
                    container.Add(distributionToken);
                }
                else
                {
                    targetContainer.Add(distributionToken);
                }
            }

            return result;
        }

        /// <summary>
        /// Goes two levels up from the load information, e.g. C:\Lib\Bin\X.dll gives C:\Lib; any
        /// exception, including one caused by too few parent levels, gives an empty string.
        /// </summary>
        protected virtual string GetDistributionRootPath(string loadInformation)
        {
            try
            {
                var di = new DirectoryInfo(loadInformation);
                var root = di.Parent.Parent.FullName;
                return root;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
