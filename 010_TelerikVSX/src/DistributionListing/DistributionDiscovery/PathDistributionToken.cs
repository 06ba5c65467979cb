using System;
using System.IO;
using Telerik.VSX.Helpers;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    /// <summary>
    /// A distribution found in a folder; it is loaded from the first identifier assembly of that
    /// folder.
    /// </summary>
    public class PathDistributionToken : DistributionToken
    {
        private readonly string name;
        private readonly string title;
        private readonly DistributionKind kind;
        private readonly DistributionConfiguration configuration;
        private readonly Version version;
        private readonly DistributionSearchInfo searchInfo;

        public PathDistributionToken(string distributionPath, string name, DistributionKind kind, DistributionConfiguration configuration, Version version, string title, DistributionSearchInfo searchInfo)
        {
            this.DistributionPath = distributionPath;
            this.name = name;
            this.kind = kind;
            this.configuration = configuration;
            this.version = version;
            this.title = title;
            this.searchInfo = searchInfo;
        }

        /// <summary>
        /// Gets the folder that holds the distribution's assemblies.
        /// </summary>
        public string DistributionPath { get; private set; }

        public override Version Version
        {
            get { return this.version; }
        }

        public override string Name
        {
            get { return this.name; }
        }

        public override string Title
        {
            get { return this.title; }
        }

        public override DistributionConfiguration Configuration
        {
            get { return this.configuration; }
        }

        public override DistributionKind Kind
        {
            get { return this.kind; }
        }

        public override bool IsLIB
        {
            get { return InternalBuildMarker.CheckFileBelongsToInternalBuild(this.GetLoadInformation()); }
        }

        /// <summary>
        /// Gives the path of the first identifier assembly in the distribution folder.
        /// </summary>
        public override string GetLoadInformation()
        {
            return Path.Combine(this.DistributionPath, this.searchInfo.DistributionItentifierAssemblyFileNames[0]);
        }
    }
}
