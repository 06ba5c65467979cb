/*
 * Writes a conversion report through the template-based log service when the ShowConversionLog
 * argument is true. The report goes to the given target folder, and its file is named after the
 * solution, or after the project when there is no solution path.
 */
using System.IO;
using Telerik.VSX.Helpers;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.VSX.Shell.Helpers;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class ShowConversionLogAction : ActionBase
    {
        private const string ShowConversionLogKey = "ShowConversionLog";
        private const string ProductNameKey = "ProductName";
        private const string LogTargetFolderKey = "LogTargetFolder";

        private const string LogFileNameFormatString = "{0}_Report.htm";

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            if (!(bool)arguments[ShowConversionLogKey].Value)
            {
                return;
            }

            var productName = (string)arguments[ProductNameKey].Value;
            var targetFolder = (string)arguments[LogTargetFolderKey].Value;

            // A relative target folder is resolved against the process's current directory.
            targetFolder = Path.GetFullPath(targetFolder);

            // A solution "C:\w\App.sln" gives "App_Report.htm", which is then placed inside the
            // target folder.
            var logFile = string.Format(LogFileNameFormatString, this.GetSolutionOrProjectFileName(wizardContext));
            var logPath = Path.Combine(targetFolder, logFile);

            ((T4TemplateBasedLogService)wizardContext.LogService).ProcessLogMessagesTemplate(productName, logPath);
        }

        /// <summary>
        /// Falls back to the project's file name when the solution's full path is null or empty.
        /// </summary>
        private string GetSolutionOrProjectFileName(WizardContext wizardContext)
        {
            var solutionFullName = wizardContext.DTE.Solution.GetFullPath();

            if (string.IsNullOrEmpty(solutionFullName))
            {
                return Path.GetFileNameWithoutExtension(wizardContext.Project.FullName);
            }

            return Path.GetFileNameWithoutExtension(solutionFullName);
        }
    }
}
