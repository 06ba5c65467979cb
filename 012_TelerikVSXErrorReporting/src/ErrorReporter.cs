/*
 * Reports an error in three steps: it logs the detailed text to the Visual Studio activity log,
 * shows a window bound to a view model built from the report, and passes fields taken from the
 * report to a tracker. Each window is kept in a dictionary keyed by its view model. When that
 * model raises Finished, the handler unsubscribes, removes the entry and closes the window.
 * Exceptions from reporting or from closing are logged instead of rethrown, and any failure while
 * logging is swallowed.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.ErrorReporting.Helpers;
using Telerik.VSX.ErrorReporting.Tracking;
using Telerik.VSX.ErrorReporting.ViewModels;
using Telerik.VSX.Internal.VisualStudio;
using Telerik.VSX.Shell;

namespace Telerik.VSX.ErrorReporting
{
    /// <summary>
    /// Provides default way for reporting errors.
    /// </summary>
    public class ErrorReporter : IErrorReporter
    {
        private readonly IErrorReportTracker errorReportTracker;
        private readonly IMethodFullName methodFullName;
        /// <summary>
        /// Entries are added in ShowWindow and removed only in OnViewModelFinished, which needs
        /// this mapping to find the window to close.
        /// </summary>
        private readonly Dictionary<ErrorReportWindowViewModel, IVSWindow> windows = new Dictionary<ErrorReportWindowViewModel, IVSWindow>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorReporter"/> class.
        /// </summary>
        public ErrorReporter()
            : this(new ErrorReportTracker(), new MethodFullName())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorReporter"/> class.
        /// </summary>
        /// <param name="errorReportTracker">The error report tracker.</param>
        /// <param name="methodFullName">Full name of the method.</param>
        public ErrorReporter(IErrorReportTracker errorReportTracker, IMethodFullName methodFullName)
        {
            this.errorReportTracker = errorReportTracker;
            this.methodFullName = methodFullName;
        }

        /// <summary>
        /// Reports the specified error report.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="modal">if set to <c>true</c> [modal].</param>
        public void Report(ErrorReport report, bool modal)
        {
            try
            {
                this.Log(report.GetDetailedError());
                // If modal is true, ShowWindow blocks in ShowDialog, so tracking starts only after
                // the dialog closes. If showing throws, tracking is skipped and the exception is
                // logged.
                this.ShowWindow(report, modal);
                this.SendErrorReport(report);
            }
            catch (Exception exception)
            {
                this.Log(exception.ToString());
            }
        }

        /// <summary>
        /// Creates the window.
        /// </summary>
        /// <returns></returns>
        protected virtual IVSWindow CreateWindow()
        {
            // ShowWindow sets DataContext and shows whatever IVSWindow this returns, so an
            // override can supply a different window.
            return new ErrorReportWindow();
        }

        private void Log(string message)
        {
            try
            {
                // The runtime type name is used as the log source. The empty catch below lets
                // Report's catch block call Log without risk of throwing again.
                VsActivityLogLogger.LogWarning(this.GetType().ToString(), message);
            }
            catch
            {
            }
        }

        private void OnViewModelFinished(object sender, EventArgs e)
        {
            try
            {
                // If sender is not the view model, model is null and the next line throws; the
                // catch below logs that.
                var model = sender as ErrorReportWindowViewModel;
                // Unsubscribes first, so a repeated Finished from the same model does nothing
                // further here.
                model.Finished -= this.OnViewModelFinished;

                // Closes the window that ShowWindow created for this view model.
                IVSWindow modelWindow;
                if (this.windows.TryGetValue(model, out modelWindow))
                {
                    this.windows.Remove(model);
                    modelWindow.Close();
                }
            }
            catch (Exception exception)
            {
                this.Log(exception.ToString());
            }
        }

        private void SendErrorReport(ErrorReport report)
        {
            var productCode = report.ProductCode;
            var clrVersion = report.Context.ClrVersion;
            var shortError = report.GetShortError();
            var osInfo = report.Context.OsInfo;
            var exceptionType = report.Exception.GetType().ToString();
            var detailedError = report.GetDetailedError();
            // TargetSite is the method that threw; it can be null for an exception that was
            // created but never thrown.
            var method = this.methodFullName.GetFullName(report.Exception.TargetSite);
            this.errorReportTracker.Track(productCode, clrVersion, shortError, osInfo, exceptionType, method, detailedError);
        }

        private void ShowWindow(ErrorReport report, bool modal)
        {
            var model = new ErrorReportWindowViewModel(report);
            var window = this.CreateWindow();
            window.DataContext = model;
            // Each call creates a new view model, so this assignment always adds a new entry and
            // never replaces one.
            this.windows[model] = window;

            // Subscribes before showing, because ShowDialog blocks and Finished is raised while
            // the dialog is still open.
            model.Finished += this.OnViewModelFinished;
            if (modal)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }
    }
}
