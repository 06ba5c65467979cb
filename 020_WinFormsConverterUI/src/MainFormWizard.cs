/*
 * Hosts the converter wizard window. Its constructor creates a converter and subscribes to its
 * events, then creates and starts an analytics monitor shared by every instance. When the form is
 * first shown, the main screen control gets the service provider and that converter. The two event
 * handlers set flags, and OnClosed reads them to report how the wizard ended. Helper methods wrap
 * tracking and link opening so that their exceptions are swallowed.
 */
using EQATEC.Analytics.Monitor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using Telerik.VSX;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Tracking.URL;
using Telerik.VSX.WizardEngine.Tracking;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;
using WinFormsConverter;

namespace WinFormsConverterUI
{
    public partial class MainFormWizard : Form
    {
        /// <summary>
        /// Static, so one monitor serves every form in the process. It is created by the first
        /// constructor call and started again by each later one.
        /// </summary>
        private static IAnalyticsMonitor analyticsMonitor;

        private IServiceProvider serviceProvider;
        private System.Windows.Forms.LinkLabel mainFormlinkLabel;
        private System.Windows.Forms.PictureBox pictureBoxHelp;
        private Telerik.WinControls.UI.RadTitleBar radTitleBar1;
        private ProjectWrap projectWrap;
        private IDistribution distribution;
        private WFWizardContext context;
        private WinFormsConvertor convertor;
        private ILinkStarter linkStarter;
        private PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadLabel labelDesc;

        public ProgressScreenUserControl progressScreenUserControl1;
        public CompletionUserControl completionUserControl1;
        public MainScreenUserControl mainScreenUserControl1;
        public SelectControlsToConvertUserControl selectControlsToConvertUserControl1;

        /// <summary>
        /// Created empty in the constructor and returned by reference through SelectedFiles, so
        /// callers change this same instance.
        /// </summary>
        private Dictionary<string, string> selectedFiles;
        /// <summary>
        /// Set only by the converter event handlers and read only in OnClosed to choose the
        /// reported outcome.
        /// </summary>
        bool convertionStarted = false;
        bool convertionCompleted = false;

        private IContainer components = null;

        #region Constructor

        public MainFormWizard()
        {
            this.InitializeComponent();

            // Must run before the form is shown, because OnShown passes this converter to the main
            // screen.
            this.InitializeConvertor();

            this.selectedFiles = new Dictionary<string, string>();

            this.linkStarter = new TrackableLinkStarter("UrlOpened", "VSExtensions");

            // The null check keeps the static monitor from being recreated when later forms are
            // built.
            if (analyticsMonitor == null)
            {
                analyticsMonitor = AnalyticsMonitorFactory.CreateMonitor("YOUR_ANALYTICS_PRODUCT_KEY");
            }

            analyticsMonitor.Start();
        }

        /// <summary>
        /// Runs the parameterless constructor first. Forms built without this overload keep a null
        /// serviceProvider, and that null is what SetupControls receives.
        /// </summary>
        public MainFormWizard(IServiceProvider serviceProvder)
            : this()
        {
            this.serviceProvider = serviceProvder;
        }
        #endregion

        /// <summary>
        /// Gets the analytics monitor.
        /// </summary>
        public static IAnalyticsMonitor AnalyticsMonitor
        {
            get
            {
                return analyticsMonitor;
            }
        }

        /// <summary>
        /// Gets the selected files.
        /// </summary>
        public Dictionary<string, string> SelectedFiles
        {
            get
            {
                return this.selectedFiles;
            }
        }

        /// <summary>
        /// Any exception from tracking is discarded, so reporting can never interrupt closing the
        /// form.
        /// </summary>
        internal static void TrackWizardUsed(string dataCollectionResult, string actionsExecutionResult)
        {
            try
            {
                WizardUsedTracker wizardTracker = new WizardUsedTracker();
                wizardTracker.TrackWizardUsed("RCWF", "Controls Converter Wizard", dataCollectionResult, actionsExecutionResult);
            }
            catch
            {
            }
        }

        internal static void TrackDisplays()
        {
            try
            {
                SystemSettingsTrackerMock displayTracker = new SystemSettingsTrackerMock();
                displayTracker.TrackDisplays();
            }
            catch
            {
            }
        }

        #region Overrides

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.mainScreenUserControl1.SetupControls(this.serviceProvider, convertor);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Completed is checked first because both flags can be true. Completed reports
            // Success/Successful, started only reports Success/Cancelled, and neither reports
            // Cancel/NotExecuted.
            if (this.convertionCompleted)
            {
                MainFormWizard.TrackWizardUsed(DataCollectionResult.Success.ToString(), "Successful");
            }
            else if (this.convertionStarted)
            {
                MainFormWizard.TrackWizardUsed(DataCollectionResult.Success.ToString(), "Cancelled");
            }
            else
            {
                MainFormWizard.TrackWizardUsed(DataCollectionResult.Cancel.ToString(), "NotExecuted");
            }

            // Tracking runs before base.OnClosed, so it happens before the Closed event reaches
            // subscribers.
            MainFormWizard.TrackDisplays();

            base.OnClosed(e);
        }

        void InitializeConvertor()
        {
            this.convertor = new WinFormsConvertor();

            this.convertor.SolutionConverted += this.OnSolutionConverted;
            this.convertor.DocumentConverting += this.OnDocumentConverting;
        }

        void OnDocumentConverting(object sender, DocumentConvertingCancelEventArgs e)
        {
            convertionStarted = true;
            // Unsubscribing after the first document means the flag is set once and the handler
            // does not run again for each later document.
            this.convertor.DocumentConverting -= this.OnDocumentConverting;
        }

        void OnSolutionConverted(object sender, SolutionConvertedEventArgs e)
        {
            // Never cleared, so a completed conversion stays reported as successful even if the
            // form stays open.
            convertionCompleted = true;
        }
        #endregion

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A failure in either tracking or opening the link is swallowed, so a click that
                // fails shows nothing to the user.
                AnalyticsMonitor.TrackFeature("HelpLinkClick");
                this.linkStarter.Start("http://docs.vendor.example/devtools/winforms/winforms-converter/overview");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when called with disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
