/*
 * Posts one component-used record for each project the searcher returns. Each record is tagged
 * with the Dpl product code and its product name, and carries the name of that project's main
 * assembly reference.
 */
using System.Linq;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProjectListing;
using CallHomeClient = Telerik.CallHome.Shared.CallHome;

namespace Telerik.VSX.Tracking.Dpl
{
    /// <summary>
    /// Posts that a document-processing library is used: one record per project of the solution
    /// that references it, named after the referenced assembly.
    /// </summary>
    public class DplProductUsedTracker : ITracker
    {
        private readonly ProjectSearcher projectSearcher;
        private readonly CallHomeClient callHome;

        public DplProductUsedTracker(ProjectSearcher projectSearcher)
            : this(projectSearcher, CallHomeClient.Instance)
        {
        }

        /// <summary>
        /// The telemetry client is passed in; the one-argument constructor uses the shared
        /// instance.
        /// </summary>
        public DplProductUsedTracker(ProjectSearcher projectSearcher, CallHomeClient callHome)
        {
            this.projectSearcher = projectSearcher;
            this.callHome = callHome;
        }

        public void Track()
        {
            var records = this.projectSearcher.GetTelerikEnabledProjects()
                .Select(p => new ComponentUsedArgs(ProductNames.ProductName(ProductCode.Dpl), ProductCode.Dpl, null, p.GetMainAssemblyReference().Name))
                .ToArray();

            // Nothing is posted when no project matched; otherwise all records go in one call that
            // is not awaited.
            if (records.Length > 0)
            {
                this.callHome.PostComponentUsedAsync(records);
            }
        }
    }
}
