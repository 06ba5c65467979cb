/*
 * When ShowConversionLog is true, renders the collected wizard log messages through the T4
 * template log service into a timestamped HTML report, and can then open that report. Execute
 * checks the required arguments and returns early if logging is off. It builds the path from
 * LogTargetFolder, the solution or project name and the current time, writes the report, and opens
 * it only if ShowLogInBrowser is present and true. Failures while opening the report are tracked
 * as handled errors under the product code. Failures while writing it are not caught.
 */
using System;
using System.Diagnostics;
using System.IO;
using Telerik.VSX.Executor;
using Telerik.VSX.Helpers;
using Telerik.VSX.Shell.Helpers;
using Telerik.VSX.SystemWrappers;
using Telerik.VSX.VSPackage;
using Telerik.WizardFramework;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.ErrorReporting.Tracking;
using Telerik.CallHome.OpenAPI.Model;

namespace Telerik.VSX.Actions
{
    public class ShowConversionLogAction : ActionBase
    {
        /// <summary>
        /// Argument keys. ShowLogInBrowser is the only one that VerifyArguments does not require.
        /// </summary>
        private const string ShowConversionLogKey = "ShowConversionLog";
        private const string ShowLogInBrowserKey = "ShowLogInBrowser";
        private const string ProductNameKey = "ProductName";
        private const string LogTargetFolderKey = "LogTargetFolder";
        private const string ProductCodeKey = "ProductCode";

        /// <summary>
        /// Gives names like MyApp_Report_&lt;timestamp&gt;.htm, where MyApp is the solution or
        /// project file name without its extension.
        /// </summary>
        private const string LogFileNameFormatString = "{0}_Report_{1}.htm";
        /// <summary>
        /// For a time of 03:05:09 the time part becomes 03.05.09. hh is the 12-hour hour field.
        /// </summary>
        private const string DateTimeFormatString = "yyyy.MM.dd_hh.mm.ss";

        /// <summary>
        /// Source of the timestamp in the file name. The constructor shown always creates a
        /// DateTimeProvider.
        /// </summary>
        private readonly IDateTimeProvider dateTimeProvider;

        public ShowConversionLogAction()
        {
            this.dateTimeProvider = new DateTimeProvider();
        }

        #region Overrides of ActionBase

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // Validation runs before the on/off check, so a missing argument throws even when
            // logging is switched off.
            this.VerifyArguments(arguments);

            bool showConversionLog = (bool)arguments[ShowConversionLogKey].Value;
            if (!showConversionLog)
            {
                return;
            }

            string productName = (string)arguments[ProductNameKey].Value;
            string logPath = this.GetLogFilePath(wizardContext, arguments);
            // This hard cast throws InvalidCastException if the context's log service is any other
            // type.
            var logService = (T4TemplateBasedLogService)wizardContext.LogService;
            logService.ProcessLogMessagesTemplate(productName, logPath);

            // The key is optional. If it is absent or false, the report is written but not opened.
            if (arguments.ContainsKey(ShowLogInBrowserKey)
                && (bool)arguments[ShowLogInBrowserKey].Value)
            {
                this.ShowLogInBrowser(logPath, arguments);
            }
        }

        #endregion

        private string GetLogFilePath(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // GetFullPath resolves a relative folder against the process's current directory.
            string logTargetFolder = Path.GetFullPath((string)arguments[LogTargetFolderKey].Value);
            string dateTime = this.dateTimeProvider.Now.ToString(DateTimeFormatString);
            string logFileName = string.Format(LogFileNameFormatString, this.GetSolutionOrProjectFileName(wizardContext), dateTime);
            return Path.Combine(logTargetFolder, logFileName);
        }

        private string GetSolutionOrProjectFileName(WizardContext wizardContext)
        {
            // When no saved solution path exists, the project file name is used instead.
            string solutionFileName = wizardContext.DTE.Solution.GetFullPath();

            if (string.IsNullOrEmpty(solutionFileName))
            {
                return Path.GetFileNameWithoutExtension(wizardContext.Project.FullName);
            }

            return Path.GetFileNameWithoutExtension(solutionFileName);
        }

        private void ShowLogInBrowser(string logPath, IPropertyDataDictionary arguments)
        {
            try
            {
                // Starting the report path lets the shell open the .htm file with its associated
                // program.
                Process.Start(logPath);
            }
            catch (Exception ex)
            {
                var handledErrorTracker = new HandledErrorTracker();
                // The as cast yields null rather than throwing if the value is not a string.
                var productCode = arguments[ProductCodeKey].Value as string;
                handledErrorTracker.TrackHandledError(ex, productCode, ErrorCategory.ShowConversionLogAction);
            }
        }

        /// <summary>
        /// Checks presence only. The value types are checked later by the casts in Execute.
        /// </summary>
        private void VerifyArguments(IPropertyDataDictionary arguments)
        {
            if (!arguments.ContainsKey(ProductCodeKey))
            {
                throw new ArgumentException("Required argument ProductCode is missing.");
            }

            if (!arguments.ContainsKey(ShowConversionLogKey))
            {
                throw new ArgumentException("Required argument ShowConversionLog is missing.");
            }

            if (!arguments.ContainsKey(ProductNameKey))
            {
                throw new ArgumentException("Required argument ProductName is missing.");
            }

            if (!arguments.ContainsKey(LogTargetFolderKey))
            {
                throw new ArgumentException("Required argument LogTargetFolder is missing.");
            }
        }
    }
}
