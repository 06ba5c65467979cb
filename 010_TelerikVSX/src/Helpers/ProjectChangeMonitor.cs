using System;
using System.Linq;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.VSX.Internal.ProjectManagement;
using Microsoft.VisualStudio.Shell;
using EnvDTE80;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Notifies when the current project changes
    /// </summary>
    internal class ProjectChangeMonitor
    {
        /// <summary>
        /// Raises SelectedProjectChanged when the first selected project in Solution Explorer
        /// becomes a different, non-null project.
        /// </summary>
        IServiceProvider serviceProvider;

        /// <summary>The last known active project.</summary>
        private Project project;

        /// <summary>This is the identifier of the shell's tracker selection.</summary>
        private uint selectionChangeCookie;

        /// <summary>
        /// Registers and receives notification from the solution explorer; raising our events in response.
        /// </summary>
        private SelectionEventsHelper selectionEvents;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectChangeMonitor"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        public ProjectChangeMonitor(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            this.selectionEvents = new SelectionEventsHelper();
            this.selectionEvents.SelectionChanged += OnSelectionChanged;
        }

        /// <summary>Handles events raised when tracker selection changes are detected.</summary>
        public event EventHandler<SelectedProjectChangeEventArgs> SelectedProjectChanged;

        /// <summary>Activates change monitoring.</summary>
        public void Activate()
        {
            var monitorSelection = this.serviceProvider.GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (monitorSelection != null)
            {
                // The cookie is kept so Deactivate can unadvise. Activating twice overwrites it,
                // and only the last subscription can then be removed.
                monitorSelection.AdviseSelectionEvents(this.selectionEvents, out this.selectionChangeCookie);
            }
        }

        /// <summary>Deactivates change monitoring.</summary>
        public void Deactivate()
        {
            var monitorSelection = this.serviceProvider.GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (monitorSelection != null)
            {
                monitorSelection.UnadviseSelectionEvents(this.selectionChangeCookie);
            }
        }

        /// <summary>
        /// Raises the event for <see cref="E:SelectedProjectChanged"/>.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dte = (DTE)this.serviceProvider.GetService(typeof(DTE));
            if (dte == null) { return; }
            if (dte.ActiveWindow == null) { return; }
            // Selection changes made in other windows are ignored, so the stored project only
            // follows Solution Explorer.
            if (dte.ActiveWindow.Type != vsWindowType.vsWindowTypeSolutionExplorer) { return; }
            var newProject = ProjectRetriever.GetFirstSelectedProject(dte);

            // Reference comparison stops repeated events while the same project stays selected.
            if (this.project == newProject) { return; }
            
            // A null project is stored but raises nothing. Coming back to the earlier project
            // after such a null therefore raises the event again.
            this.project = newProject;

            if (newProject != null)
            {
                this.RaiseProjectChanged(newProject);
            }

        }

        private void RaiseProjectChanged(Project newProject)
        {
            if (this.SelectedProjectChanged != null)
            {
                this.SelectedProjectChanged(this, new SelectedProjectChangeEventArgs(newProject));
            }
        }
    }
}
