using System;
using System.Threading.Tasks;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Carries the finished analysis, whose result is the analyzer's exit code.
    /// </summary>
    public class ProjectAnalyzerEventArgs : EventArgs
    {
        public ProjectAnalyzerEventArgs(Task<int> analyzerResult)
        {
            this.AnalyzerResult = analyzerResult;
        }

        public Task<int> AnalyzerResult { get; private set; }
    }
}
