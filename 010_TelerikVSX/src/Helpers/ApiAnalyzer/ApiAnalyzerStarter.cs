using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Tracking;
using Telerik.VSX.WizardFramework;

namespace Telerik.VSX.Helpers.ApiAnalyzer
{
    /// <summary>
    /// Starts the API analyzer that ships in the extension's install folder on the projects to be
    /// upgraded, telling it the version they are upgraded to.
    /// </summary>
    public class ApiAnalyzerStarter
    {
        internal const string ApiAnalyzerRelativePath = @"ApiAnalyzer\ApiAnalyzer.exe";
        internal const string UpgradeStartUpType = "Upgrade";

        private readonly IApiAnalyzerTracker tracker;

        public ApiAnalyzerStarter()
            : this(new ApiAnalyzerTracker())
        {
        }

        internal ApiAnalyzerStarter(IApiAnalyzerTracker tracker)
        {
            this.tracker = tracker;
        }

        /// <summary>
        /// Starts the analyzer; returns false when there is no project to analyze or the analyzer
        /// is not installed.
        /// </summary>
        public bool TryStartApiAnalyzer(WizardContextUIComponentsBase context, IEnumerable<IProjectWrapUIComponents> projects, string targetVersion)
        {
            var projectFiles = projects.Select(p => p.FullName).ToList();
            var analyzerPath = Path.Combine(context.Configuration.InstallFolderPath, ApiAnalyzerRelativePath);
            if (projectFiles.Count == 0 || !File.Exists(analyzerPath))
            {
                return false;
            }

            var arguments = string.Format("\"{0}\" {1}", targetVersion, string.Join(" ", projectFiles.Select(f => "\"" + f + "\"")));
            Process.Start(new ProcessStartInfo(analyzerPath, arguments) { UseShellExecute = false });
            // Only the target version is tracked; the project paths stay on this machine.
            this.tracker.TrackUsage(context.ProductInfo.ProductCode, UpgradeStartUpType, targetVersion);
            return true;
        }
    }
}
