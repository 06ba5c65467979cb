/*
 * Abstract description of one discovered distribution, exposing its version, name, title,
 * configuration and kind, with its location given by GetLoadInformation. Subclasses supply the
 * data; the base works out solution-based status from the location and compares tokens.
 */
using System.IO;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    public abstract class DistributionToken : IDistributionToken
    {
        public abstract System.Version Version
        { get; }

        public abstract string Name
        { get; }

        public abstract string Title
        { get; }

        public abstract DistributionConfiguration Configuration
        { get; }

        public abstract DistributionKind Kind
        { get; }

        public abstract bool IsLIB
        { get; }

        /// <summary>
        /// True only when the load information is a path and a distribution.xml file sits in the
        /// same directory; when IsPath is false, the file check never runs.
        /// </summary>
        public virtual bool IsSolutionBased
        {
            get
            {
                var loadInformation = this.GetLoadInformation();
                return AssemblyWrap.IsPath(loadInformation) && File.Exists(Path.Combine(Path.GetDirectoryName(loadInformation), "distribution.xml"));
            }
        }

        public abstract string GetLoadInformation();

        /// <summary>
        /// Two tokens are compatible when name, full four-part version and configuration all match;
        /// kind and title are ignored.
        /// </summary>
        public virtual bool IsCompatible(DistributionToken otherDistribution)
        {
            if (this.Name != otherDistribution.Name)
            {
                return false;
            }

            if (this.Version != otherDistribution.Version)
            {
                return false;
            }

            if (!(this.Configuration == otherDistribution.Configuration))
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return this.Title;
        }
    }
}
