using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Internal.VisualStudio
{
    /// <summary>
    /// Listens to the solution's events between Activate and Deactivate and raises them as .NET
    /// events.
    /// </summary>
    public class SolutionMonitor
    {
        private readonly IVsSolution solution;
        private readonly SolutionEventsHelper helper;
        private uint cookie;
        private bool isActive;

        public SolutionMonitor(IVsSolution solution)
        {
            this.solution = solution;
            this.helper = new SolutionEventsHelper();
        }

        public event EventHandler<EventArgs> OnQuerySolutionClose
        {
            add { this.helper.OnQuerySolutionClose += value; }
            remove { this.helper.OnQuerySolutionClose -= value; }
        }

        public event EventHandler<EventArgs> AfterOpenSolution
        {
            add { this.helper.AfterOpenSolution += value; }
            remove { this.helper.AfterOpenSolution -= value; }
        }

        public event EventHandler<EventArgs> AfterCloseSolution
        {
            add { this.helper.AfterCloseSolution += value; }
            remove { this.helper.AfterCloseSolution -= value; }
        }

        public event EventHandler<EventArgs> AfterBackgroundSolutionLoadComplete
        {
            add { this.helper.AfterBackgroundSolutionLoadComplete += value; }
            remove { this.helper.AfterBackgroundSolutionLoadComplete -= value; }
        }

        /// <summary>
        /// Does nothing without a solution service or when already active.
        /// </summary>
        public void Activate()
        {
            if (this.solution == null || this.isActive)
            {
                return;
            }

            this.solution.AdviseSolutionEvents(this.helper, out this.cookie);
            this.isActive = true;
        }

        public void Deactivate()
        {
            if (!this.isActive)
            {
                return;
            }

            this.solution.UnadviseSolutionEvents(this.cookie);
            this.isActive = false;
        }
    }
}
