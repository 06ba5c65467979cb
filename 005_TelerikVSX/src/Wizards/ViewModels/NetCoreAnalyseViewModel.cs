/*
 * Runs a project analyzer on the selected projects and writes an HTML report next to the solution.
 * Callers set SelectedProjects and call InitializeWizardContext, then call AnalyzeProjects.
 * AnalyzeProjects marks the page busy, chooses a report path that does not yet exist, exposes it
 * as a URI and starts the analysis asynchronously. The continuation clears the busy state, raises
 * AnalysisFinished and reports errors. While a run is active, Busy and AnalyzerLogEnabled hold
 * opposite values; failures and non-zero analyzer results set both to false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EnvDTE;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ErrorReporting.Tracking;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.WizardEngine;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards.ViewModels
{
    class NetCoreAnalyseViewModel : ViewModelBase, IWizardControlModel
    {
        private readonly IProjectAnalyzer projectAnalyzer;
        private readonly IFileOperator fileOperator;
        private readonly IHandledErrorTracker handledErrorTracker;
        /// <summary>
        /// Set by InitializeWizardContext; needed to build the report path, and GetProductCode
        /// falls back when it is null.
        /// </summary>
        private WizardContext context;

        private bool busy;
        private bool analyzerLogEnabled;
        private string analyzerLogUri;
        /// <summary>
        /// Computed in AnalyzeProjects and passed to the analyzer; if computing it throws, it keeps
        /// its previous value, which is null on the first run.
        /// </summary>
        private string logFullFileName;

        /// <summary>
        /// Uses the default file operator and error tracker.
        /// </summary>
        public NetCoreAnalyseViewModel(IProjectAnalyzer projectAnalyzer)
            : this(projectAnalyzer, new FileOperator(), new HandledErrorTracker())
        {
        }

        public NetCoreAnalyseViewModel(IProjectAnalyzer projectAnalyzer, IFileOperator fileOperator, IHandledErrorTracker handledErrorTracker)
        {
            this.projectAnalyzer = projectAnalyzer;
            this.fileOperator = fileOperator;
            this.handledErrorTracker = handledErrorTracker;

            // Starts busy with the log link disabled, until an analysis finishes.
            this.Busy = true;
            this.AnalyzerLogEnabled = false;
        }

        public event EventHandler<ProjectAnalyzerEventArgs> AnalysisFinished;

        public IEnumerable<Project> SelectedProjects { get; set; }
        public bool Busy
        {
            get => busy;
            set
            {
                if (this.busy != value)
                {
                    this.busy = value;
                    this.RaisePropertyChanged("Busy");
                }
            }
        }

        public string AnalyzerLogUri
        {
            get => analyzerLogUri;
            set
            {
                if (this.analyzerLogUri != value)
                {
                    this.analyzerLogUri = value;
                    RaisePropertyChanged("AnalyzerLogUri");
                }
            }
        }

        public bool AnalyzerLogEnabled
        {
            get => analyzerLogEnabled;
            set
            {
                if (this.analyzerLogEnabled != value)
                {
                    analyzerLogEnabled = value;
                    this.RaisePropertyChanged("AnalyzerLogEnabled");
                }
            }
        }

        public void AnalyzeProjects()
        {
            // SelectedProjects is required; the context is checked later, inside the guarded path
            // lookup.
            if (this.SelectedProjects == null)
            {
                throw new InvalidOperationException($"{nameof(this.SelectedProjects)} property is not initialized.");
            }

            this.SetBusyState(true);

            // Failing to build the report path is tracked but not rethrown, so the analysis still
            // starts.
            try
            {
                this.logFullFileName = this.GetAnalyzerLogFullFileName();
                var uri = new Uri(this.logFullFileName);
                this.AnalyzerLogUri = uri.ToString();
            }
            catch (Exception e)
            {
                var productCode = this.GetProductCode();
                this.handledErrorTracker.TrackHandledError(e, productCode, ErrorCategory.UnhandledException.ToString());
            }

            this.TryAnalyzeProjects();
        }

        public void InitializeWizardContext(WizardContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Subscribers are notified before any error handling, so they see faulted results too. A
        /// zero result keeps the log enabled, as SetBusyState(false) left it; a non-zero result
        /// disables it.
        /// </summary>
        protected void OnAnalysisFinished(Task<int> analyzerResult)
        {
            if (this.AnalysisFinished != null)
            {
                this.AnalysisFinished(this, new ProjectAnalyzerEventArgs(analyzerResult));
            }

            if (analyzerResult.Exception != null)
            {
                this.HandleAnalyzeAggregateException(analyzerResult.Exception, ErrorCategory.AnalyzerException);
                return;
            }

            if (analyzerResult.Result != 0)
            {
                Busy = false;
                this.AnalyzerLogEnabled = false;
            }
        }

        /// <summary>
        /// For a solution at C:\Src\App.sln this yields C:\Src\App.html; if that file exists, the
        /// file operator supplies an alternative name.
        /// </summary>
        private string GetAnalyzerLogFullFileName()
        {
            if (this.context == null)
            {
                throw new InvalidOperationException($"The {nameof(this.context)} field is not initialized.");
            }

            var solutionPath = this.fileOperator.GetSolutionFullName(this.context.DTE);

            var solutionDirectory = this.fileOperator.GetSolutionFileDirectory(this.context.DTE);

            var solutionName = this.fileOperator.GetFileNameWithoutExtension(solutionPath);

            var logFileName = this.fileOperator.CombinePath(solutionDirectory, solutionName) + ".html";
            if (this.fileOperator.CheckExists(logFileName))
            {
                logFileName = this.fileOperator.GetAlternativeFileName(logFileName);
            }

            return logFileName;
        }

        private void TryAnalyzeProjects()
        {
            try
            {
                // Targets the named framework, with HTML as the report format.
                this.projectAnalyzer
                    .AnalyzeAsync(
                        this.SelectedProjects,
                        this.logFullFileName,
                        ".NET Core + Platform Extensions, Version=3.1",
                        "HTML", 
                        true, 
                        true, 
                        true)
                    .ContinueWith(
                        analyzerResult =>
                        {
                            this.SetBusyState(false);
                            this.OnAnalysisFinished(analyzerResult);
                        },
                        TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception exception)
            {
                // Failures raised while starting the analysis end the busy state and are tracked
                // like failures inside the task.
                this.HandleAnalyzeException(exception, ErrorCategory.AnalyzerException);
            }
        }

        /// <summary>
        /// Busy and AnalyzerLogEnabled always take opposite values here.
        /// </summary>
        private void SetBusyState(bool busy)
        {
            this.Busy = busy;
            this.AnalyzerLogEnabled = !busy;
        }

        private void HandleAnalyzeAggregateException(AggregateException e, ErrorCategory errorCategory)
        {
            // Each inner exception is tracked on its own, with the same category.
            foreach (var exception in e.InnerExceptions)
            {
                this.HandleAnalyzeException(exception, errorCategory);
            }
        }

        private void HandleAnalyzeException(Exception e, ErrorCategory errorCategory)
        {
            this.Busy = false;
            this.AnalyzerLogEnabled = false;
            var productCode = this.GetProductCode();
            this.handledErrorTracker.TrackHandledError(e, productCode, errorCategory.ToString());
        }

        private string GetProductCode()
        {
            if (this.context != null)
            {
                return this.context.ProductInfo.ProductCode;
            }

            // Used when no wizard context has been set, so error tracking can still run.
            return "n/a";
        }
    }
}
