/*
 * Renders the collected log entries into an upgrade log file through a T4 template that sits
 * beside the executing assembly, then opens that file in Visual Studio. ProcessLogMessagesTemplate
 * checks that the template folder exists, takes the summary counts and log items from the
 * LogService base, expands the template, and writes the result to the target path. It then records
 * a success entry, navigates to the file and finally resets the base state. CreateLogItem
 * overrides the base factory so that each entry carries a file URI to a GIF named after its item
 * type in the template folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using EnvDTE;
using Telerik.VSX.ErrorReporting.Tracking;
using Telerik.VSX.TextTemplating;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WizardFramework;

namespace Telerik.VSX.Helpers
{
    public class T4TemplateBasedLogService : LogService
    {
        private readonly IHandledErrorTracker handledErrorTracker;

        private const string TemplateFileName = "UpgradeLog.t4";
        /// <summary>
        /// Relative to the executing assembly's directory; the constructor combines the two.
        /// </summary>
        private const string TemplateRelativePath = @"Resources\T4Templates\UpgradeLog";

        private string templateFolderPath;
        private Telerik.VSX.Internal.FileSystem.IFileOperator fileOperator;

        public T4TemplateBasedLogService(DTE dte)
            : base(dte)
        {
            this.templateFolderPath = Path.Combine(GetCurrentDirectoryPath(), TemplateRelativePath);
            handledErrorTracker = new HandledErrorTracker();
        }

        protected Telerik.VSX.Internal.FileSystem.IFileOperator FileOperator
        {
            get
            {
                // Created on first access and reused afterwards.
                if (this.fileOperator == null)
                {
                    this.fileOperator = new Telerik.VSX.Internal.FileSystem.FileOperator();
                }

                return this.fileOperator;
            }
        }

        protected string TemplateFolderPath
        {
            get { return this.templateFolderPath; }
            // The setter lets subclasses point at another folder; every check and path below reads
            // this property, not the field.
            set { this.templateFolderPath = value; }
        }

        /// <summary>
        /// From .NET 4 on, corrupted-state exceptions such as AccessViolationException reach a
        /// catch block only when the method carries this attribute.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void ProcessLogMessagesTemplate(string productName, string targetFileName)
        {
            EnsureValidity();

            var mainLogData = base.GetMainLogData();
            string result = UnfoldTemplate(productName, mainLogData);
            WriteTemplate(targetFileName, result);

            // Called after the file is written, so whatever it records is not part of the rendered
            // output.
            this.Success(string.Empty, "Created Upgrade Log", targetFileName);
            // targetFileName must be absolute; a relative path makes the Uri constructor throw
            // UriFormatException.
            Uri uri = new Uri(targetFileName, UriKind.Absolute);

            try
            {
                // An access violation while opening the file is tracked and swallowed so that
                // Reset still runs; any other exception propagates and skips Reset.
                DTE.ItemOperations.Navigate(uri.AbsoluteUri, vsNavigateOptions.vsNavigateOptionsDefault);
            }
            catch (AccessViolationException e)
            {
                handledErrorTracker.TrackHandledError(e, "VSExtensions", "UpgradeLogServiceError");
            }

            base.Reset();
        }

        protected override LogItem CreateLogItem(LogItemType logItemType, string title, string subTitle, string details)
        {
            // EnsureValidity runs for every item created, so a missing template folder makes
            // adding a log entry throw ArgumentException.
            string imageAbsoluteUri = GetImageUrl(logItemType);
            return new T4TemplateLogItem(logItemType, title, subTitle, details, imageAbsoluteUri);
        }

        private static string GetCurrentDirectoryPath()
        {
            string location = Assembly.GetExecutingAssembly().Location;
            return Path.GetDirectoryName(location);
        }

        private string GetImageUrl(LogItemType logItemType)
        {
            EnsureValidity();

            var imagePath = Path.Combine(this.TemplateFolderPath, logItemType.ToString() + ".gif");
            var imageAbsoluteUri = new Uri(imagePath, UriKind.Absolute).AbsoluteUri;
            return imageAbsoluteUri;
        }

        private void EnsureValidity()
        {
            if (!FileOperator.CheckDirectoryExists(TemplateFolderPath))
            {
                throw new ArgumentException(string.Format("Invalid logger template folder path. Directory {0} does not exist.", TemplateFolderPath));
            }
        }

        private string UnfoldTemplate(string productName, LogService.MainLogData mainLogData)
        {
            // pass parameters
            Dictionary<string, PropertyData> parameters = new Dictionary<string, PropertyData>();

            // The folder goes in as a file URI string, the same form that item image URIs use.
            parameters.Add("FullUpgradePath", new PropertyData(new Uri(this.TemplateFolderPath, UriKind.Absolute).AbsoluteUri, typeof(string)));
            parameters.Add("LogItems", new PropertyData(base.LogItems, typeof(List<LogItem>)));
            parameters.Add("ProductName", new PropertyData(productName, typeof(string)));

            // Counts go in as strings; these lower-case keys, like the three above, must match the
            // parameter names the template reads.
            parameters.Add("processed", new PropertyData(mainLogData.Processed.ToString(), typeof(string)));
            parameters.Add("succeeded", new PropertyData(mainLogData.Succeeded.ToString(), typeof(string)));
            parameters.Add("warnings", new PropertyData(mainLogData.Warnings.ToString(), typeof(string)));
            parameters.Add("failed", new PropertyData(mainLogData.Failed.ToString(), typeof(string)));
            parameters.Add("info", new PropertyData(mainLogData.Info.ToString(), typeof(string)));

            string templateFilePath = Path.Combine(TemplateFolderPath, TemplateFileName);
            // Only the file name of the assembly that holds T4TemplateLogItem is passed, taken
            // from its CodeBase, not its full path.
            string result = TemplateProcessor.ProcessTemplate(
                templateFilePath,
                parameters,
                new string[0],
                new string[] { Path.GetFileName(typeof(T4TemplateLogItem).Assembly.CodeBase) });

            return result;
        }

        private void WriteTemplate(string conversionLogPath, string result)
        {
            string directory = FileOperator.GetDirectoryName(conversionLogPath);
            // The target directory is created first when it is missing, so the writer below does
            // not fail for that reason.
            EnsureDirectoryExists(directory);
            // StreamWriter(path) overwrites an existing file and writes UTF-8.
            using (TextWriter writer = new StreamWriter(conversionLogPath))
            {
                writer.Write(result);
            }
        }

        private void EnsureDirectoryExists(string directory)
        {
            if (!FileOperator.CheckDirectoryExists(directory))
            {
                FileOperator.CreateDirectory(directory);
            }
        }
    }
}
