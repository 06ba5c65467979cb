using System.Collections.Generic;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProjectListing;

namespace Telerik.VSX.Tracking.Dpl
{
    /// <summary>
    /// Scans the projects that reference a document-processing library, through one searcher per
    /// library, and posts the library components and features their sources use.
    /// </summary>
    public class DplComponentsUsedTracker : ITracker
    {
        private readonly IEnumerable<ProjectSearcher> projectSearchers;
        private readonly ISession session;

        public DplComponentsUsedTracker(IEnumerable<ProjectSearcher> projectSearchers, ISession session)
        {
            this.projectSearchers = projectSearchers;
            this.session = session;
        }

        public void Track()
        {
            foreach (var searcher in this.projectSearchers)
            {
                new ProductUsedTracker(searcher, ProductCode.Dpl.ToString(), this.session).Track();
            }
        }
    }
}
