using System;
using System.Windows.Input;
using Telerik.VSX.ErrorReporting.Helpers;
using Telerik.VSX.Internal.Helpers;

namespace Telerik.VSX.ErrorReporting.ViewModels
{
    /// <summary>
    /// Provides View Model for ErrorReportWindow
    /// </summary>
    public class ErrorReportWindowViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private const string HyperlinkTextString = "Show me more";
        private const string SubtitleFormatString = "{0} Visual Studio Extensions have recovered from an error.";
        private const string TitleFormatString = "{0} VSExtensions Error";

        private readonly ErrorReport errorReport;

        /// <summary>
        /// Once true, this is never reset, and it keeps ErrorCommand disabled.
        /// </summary>
        private bool finished;
        private string detailedError;
        private string hyperlinkText;
        private bool showingDetailedError;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorReportWindowViewModel"/>.
        /// </summary>
        /// <param name="report">The report.</param>
        public ErrorReportWindowViewModel(ErrorReport report)
        {
            this.errorReport = report;
            // Set only here, so no change notification is needed.
            this.ShortError = report.Summary;
            this.HyperlinkText = HyperlinkTextString;
            // There is no CanExecute, so this command is always enabled. It only ever sets
            // ShowingDetailedError to true.
            this.ShowDetailedErrorCommand = new DelegateCommand(this.OnHyperlinkCommandExecuted);
            // The text is the summary, a blank line, then the detail. Summary "A" and detail "B"
            // give "A\r\n\r\nB" on Windows.
            this.DetailedError = string.Format("{0}{1}{1}{2}", report.Summary, Environment.NewLine, report.GetDetailedError());
            this.ShowingDetailedError = false;
            // ProductName "P" gives the title "P VSExtensions Error" and the subtitle "P Visual
            // Studio Extensions have recovered from an error."
            this.Title = string.Format(TitleFormatString, report.ProductName);
            this.Subtitle = string.Format(SubtitleFormatString, report.ProductName);
            // CanExecute turns false after the first execution, so this command works only once.
            this.ErrorCommand = new DelegateCommand(this.OnErrorCommandExecuted, this.CanExecute);
        }

        /// <summary>
        /// Occurs when [finished].
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the error command.
        /// </summary>
        /// <value>
        /// The error command.
        /// </value>
        public DelegateCommand ErrorCommand { get; private set; }

        /// <summary>
        /// Gets the detailed error.
        /// </summary>
        /// <value>
        /// The detailed error.
        /// </value>
        public string DetailedError
        {
            get
            {
                return this.detailedError;
            }

            private set
            {
                // Equal values raise no PropertyChanged.
                if (this.detailedError == value)
                {
                    return;
                }

                this.detailedError = value;
                this.OnPropertyChanged("DetailedError");
            }
        }

        /// <summary>
        /// Gets the hyperlink text.
        /// </summary>
        /// <value>
        /// The hyperlink text.
        /// </value>
        public string HyperlinkText
        {
            get
            {
                return this.hyperlinkText;
            }

            set
            {
                if (this.hyperlinkText == value)
                {
                    return;
                }

                this.hyperlinkText = value;
                this.OnPropertyChanged("HyperlinkText");
            }
        }

        /// <summary>
        /// Gets the short error.
        /// </summary>
        /// <value>
        /// The short error.
        /// </value>
        public string ShortError { get; private set; }

        /// <summary>
        /// Gets the show detailed error command.
        /// </summary>
        /// <value>
        /// The show detailed error command.
        /// </value>
        public ICommand ShowDetailedErrorCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [showing detailed error].
        /// </summary>
        /// <value>
        /// <c>true</c> if [showing detailed error]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowingDetailedError
        {
            get
            {
                return this.showingDetailedError;
            }

            private set
            {
                // Equal values raise no event, so the constructor's false assignment raises
                // nothing because the field already defaults to false.
                if (this.showingDetailedError == value)
                {
                    return;
                }

                this.showingDetailedError = value;
                this.OnPropertyChanged("ShowingDetailedError");
            }
        }

        /// <summary>
        /// Gets the subtitle.
        /// </summary>
        /// <value>
        /// The subtitle.
        /// </value>
        public string Subtitle { get; private set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; private set; }

        private bool CanExecute(object parameter)
        {
            return !this.finished;
        }

        private void OnErrorCommandExecuted(object parameter)
        {
            // The flag is set and the requery raised before Finished, so the command is already
            // disabled when handlers run. A second click cannot raise Finished again.
            this.finished = true;
            this.ErrorCommand.InvalidateCanExecute();

            // Copied so the null check and the call use the same delegate even if a subscriber is
            // removed in between.
            var eventHandler = this.Finished;
            if (eventHandler != null)
            {
                var e = new ErrorReportWindowInputEventArgs(this.errorReport);
                // ErrorReporter casts the sender to this type, so the sender must be this
                // instance.
                eventHandler(this, e);
            }
        }

        private void OnHyperlinkCommandExecuted(object parameter)
        {
            this.ShowingDetailedError = true;
        }

        private void OnPropertyChanged(string propertyName)
        {
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
