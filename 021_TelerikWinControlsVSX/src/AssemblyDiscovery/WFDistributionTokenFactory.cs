/*
 * Names WinForms distributions with the short name RCWF and builds each token's title from
 * assembly version, configuration and kind.
 */
using System;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.WinControls.VSX.AssemblyDiscovery
{
    public class WFDistributionTokenFactory : DistributionTokenFactory
    {
        private const string TitleFormatString = "UI for WinForms, v.{0} ({1}) [{2}]";

        public WFDistributionTokenFactory(DistributionSearchInfo searchInfo)
            : base(searchInfo)
        {
        }

        #region Overrides

        protected override string DistributionName
        {
            get { return "RCWF"; }
        }

        protected override string GetDistributionTitle(AssemblyWrap assemblyWrap, DistributionKind kind, DistributionConfiguration configuration)
        {
            return string.Format(WFDistributionTokenFactory.TitleFormatString, assemblyWrap.AssemblyName.Version, configuration, kind);
        }

        #endregion Overrides
    }
}
