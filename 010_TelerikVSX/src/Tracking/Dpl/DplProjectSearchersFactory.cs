using System.Collections.Generic;
using EnvDTE;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;

namespace Telerik.VSX.Tracking.Dpl
{
    /// <summary>
    /// One project searcher per document-processing library whose use is tracked; each finds the
    /// projects that reference its library.
    /// </summary>
    public static class DplProjectSearchersFactory
    {
        public static IList<ProjectSearcher> Create(Solution solution)
        {
            return new List<ProjectSearcher>
            {
                new WordProjectSearcher(solution),
            };
        }

        private class WordProjectSearcher : ProjectSearcher
        {
            public WordProjectSearcher(Solution solution)
                : base(solution)
            {
            }

            protected override IProjectWrapUIComponents GetProjectWrap(Project project)
            {
                return Word.ProjectWrapFactory.Instance.GetForProject(project);
            }
        }
    }
}
