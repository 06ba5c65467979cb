/*
 * Builds error reports with a fixed runtime context and checks their short and detailed texts. It
 * then drives the report window's view model through showing the details and running the error
 * command, and records the property names and events each step raises.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Telerik.VSX.ErrorReporting;
using Telerik.VSX.ErrorReporting.Helpers;
using Telerik.VSX.ErrorReporting.ViewModels;
using Xunit;

namespace Tests.Shell
{
    /// <summary>
    /// 012's error report texts and the view model behind its window: the report is finished once.
    /// </summary>
    public class ErrorReportingTests
    {
        /// <summary>
        /// Fixed CLR and OS strings keep the report text independent of the machine that runs the
        /// tests.
        /// </summary>
        private class FixedContext : IErrorReportContext
        {
            public string ClrVersion => "4.0.30319";
            public string OsInfo => "Test OS";
        }

        private static ErrorReport MakeReport(Exception exception, string additionalInfo)
        {
            return new ErrorReport(exception, "CODE", "Product", "Failed to update theme.", additionalInfo, new FixedContext());
        }

        [Fact]
        public void ReportTextsCarryTheAdditionalInfoAndLoaderExceptions()
        {
            var plain = MakeReport(new InvalidOperationException("boom"), "");
            var withInfo = MakeReport(new InvalidOperationException("boom"), "Wizard");
            var loader = MakeReport(new ReflectionTypeLoadException(new Type[0], new Exception[] { new TypeLoadException("missing type") }), "");

            // The short text is the report message and the exception message joined by a space; a
            // non-empty additional info goes in front, as in "Wizard Failed to update theme.
            // boom".
            Assert.Equal("Failed to update theme. boom", plain.GetShortError());
            Assert.Equal("Wizard Failed to update theme. boom", withInfo.GetShortError());
            Assert.StartsWith("Wizard: System.InvalidOperationException: boom", withInfo.GetDetailedError());
            // For a ReflectionTypeLoadException, the detailed text opens with the loader
            // exception, marked LOADER EXCEPTION, rather than with the outer exception.
            Assert.StartsWith("LOADER EXCEPTION: System.TypeLoadException: missing type", loader.GetDetailedError());
        }

        [Fact]
        public void ErrorCommandFinishesOnceAndDetailsShowOnRequest()
        {
            var model = new ErrorReportWindowViewModel(MakeReport(new InvalidOperationException("boom"), ""));
            var finished = new List<EventArgs>();
            var changed = new List<string>();
            var canExecuteChanged = 0;
            model.Finished += (s, e) => finished.Add(e);
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            model.ErrorCommand.CanExecuteChanged += (s, e) => canExecuteChanged++;

            // The title is the product name passed to the report, followed by " VSExtensions
            // Error".
            Assert.Equal("Product VSExtensions Error", model.Title);
            Assert.False(model.ShowingDetailedError);

            model.ShowDetailedErrorCommand.Execute(null);
            Assert.True(model.ShowingDetailedError);
            Assert.Contains("ShowingDetailedError", changed);

            Assert.True(model.ErrorCommand.CanExecute(null));
            model.ErrorCommand.Execute(null);
            // After one Execute, the command refuses to run again and says so once through
            // CanExecuteChanged, and Finished hands back the report with its product code.
            Assert.False(model.ErrorCommand.CanExecute(null));
            Assert.Equal(1, canExecuteChanged);
            var args = Assert.IsType<ErrorReportWindowInputEventArgs>(Assert.Single(finished));
            Assert.Equal("CODE", args.Report.ProductCode);
        }
    }
}
