using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Runs the portability analysis of projects against a target platform and writes a report;
    /// the task gives the analyzer's exit code (0 when it succeeded).
    /// </summary>
    public interface IProjectAnalyzer
    {
        Task<int> AnalyzeAsync(IEnumerable<EnvDTE.Project> projects, string reportFileName, string targetPlatform, string reportFormat, bool includeApis, bool includeNuGetReferences, bool overwriteReport);
    }
}
