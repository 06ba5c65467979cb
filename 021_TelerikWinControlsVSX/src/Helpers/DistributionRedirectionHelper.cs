/*
 * Pairs the inherited redirection logic with a project wrapper and a WFDistributionSearcher,
 * adding no members of its own.
 */
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.WinControls.VSX.AssemblyDiscovery;

namespace Telerik.WinControls.VSX.Helpers
{
    public class DistributionRedirectionHelper : DistributionRedirectionHelperBase
    {
        /// <summary>
        /// Each instance builds its own new WFDistributionSearcher instead of sharing one.
        /// </summary>
        public DistributionRedirectionHelper(IProjectWrap projectWrap)
            :base(projectWrap, new WFDistributionSearcher())
        {
        }
    }
}
