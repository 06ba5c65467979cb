/*
 * Moves the outcome of one resource copy from the file-manager log into the project-level log
 * service, then resets the file-manager log so the next copy starts from zero counts.
 */
using System.Linq;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.Helpers
{
    internal static class CascadingCopyResourceLogHelper
    {
        private const string ResourceLogTitle = "Resource";
        private const string ResourceLogDetail = "Copy {0} files.";
        private const string ResourceLogCopyFailedWarningDetail = "Failed to copy some of the {0} files.";

        public static void LogCopyResource(string resourceName, IProjectWrap project, ILogService logService, LogService fileManagerLogService)
        {
            LogService.MainLogData mainLogData = fileManagerLogService.GetMainLogData();
            // Success is logged only with zero warnings and at least one succeeded item. With zero
            // of both, nothing is logged for this resource.
            if (mainLogData.Warnings == 0 && mainLogData.Succeeded > 0)
            {
                logService.Success(project.ProjectName, CascadingCopyResourceLogHelper.ResourceLogTitle, string.Format(ResourceLogDetail, resourceName));
            }
            else if (mainLogData.Warnings > 0)
            {
                // Each warning item is forwarded with its own title and details, followed by one
                // summary warning that names the resource.
                var warnings = fileManagerLogService.LogItems
                    .Where(li => li.LogItemType == LogItemType.Warning);
                foreach (LogItem warning in warnings)
                {
                    logService.Warning(project.ProjectName, warning.Title, warning.Details);
                }

                logService.Warning(project.ProjectName, CascadingCopyResourceLogHelper.ResourceLogTitle, string.Format(ResourceLogCopyFailedWarningDetail, resourceName));
            }

            // The reset runs on every path, including the path that logs nothing.
            fileManagerLogService.Reset();
        }
    }
}
