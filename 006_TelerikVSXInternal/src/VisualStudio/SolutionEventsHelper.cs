/*
 * Implements the solution and solution-load callback interfaces and turns four of them into .NET
 * events: query close, after open, after close and after background load complete. Every other
 * callback only returns S_OK. No callback passes its arguments on, so subscribers always receive
 * EventArgs.Empty.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Internal.VisualStudio
{
    internal class SolutionEventsHelper : IVsSolutionEvents, IVsSolutionLoadEvents
    {
        /// <summary>
        /// This event is raised from the OnQueryCloseSolution callback, even though its name reads
        /// like a method name.
        /// </summary>
        public event EventHandler<EventArgs> OnQuerySolutionClose;
        public event EventHandler<EventArgs> AfterOpenSolution;
        public event EventHandler<EventArgs> AfterCloseSolution;
        public event EventHandler<EventArgs> AfterBackgroundSolutionLoadComplete;

        public int OnAfterCloseSolution(object unkReserved)
        {
            this.RaiseEvent(this.AfterCloseSolution);

            return VSConstants.S_OK;
        }

        public int OnAfterLoadProject(IVsHierarchy stubHierarchy, IVsHierarchy realHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpenProject(IVsHierarchy hierarchy, int added)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The newSolution flag is dropped, so subscribers cannot tell a newly created solution
        /// from an existing one that was opened.
        /// </summary>
        public int OnAfterOpenSolution(object unkReserved, int newSolution)
        {
            this.RaiseEvent(this.AfterOpenSolution);

            return VSConstants.S_OK;
        }

        public int OnBeforeCloseProject(IVsHierarchy hierarchy, int removed)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseSolution(object unkReserved)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeUnloadProject(IVsHierarchy realHierarchy, IVsHierarchy stubHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseProject(IVsHierarchy hierarchy, int removing, ref int cancel)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// cancel is left unchanged and the event offers no way to set it, so handlers can observe
        /// the close but not veto it.
        /// </summary>
        public int OnQueryCloseSolution(object unkReserved, ref int cancel)
        {
            this.RaiseEvent(this.OnQuerySolutionClose);

            return VSConstants.S_OK;
        }

        public int OnQueryUnloadProject(IVsHierarchy realHierarchy, ref int cancel)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterBackgroundSolutionLoadComplete()
        {
            this.RaiseEvent(this.AfterBackgroundSolutionLoadComplete);

            return VSConstants.S_OK;
        }

        public int OnAfterLoadProjectBatch(bool backgroundIdleBatch)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeBackgroundSolutionLoadBegins()
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeLoadProjectBatch(bool backgroundIdleBatch)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeOpenSolution(string solutionFilename)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryBackgroundLoadProjectBatch(out bool shouldDelayLoadToNextIdle)
        {
            // Setting false lets project batches load at once instead of waiting for the next idle
            // time.
            shouldDelayLoadToNextIdle = false;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The delegate is passed in as a value, so the null check and the call use the same
        /// snapshot of subscribers.
        /// </summary>
        private void RaiseEvent(EventHandler<EventArgs> eventHandler)
        {
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }
    }
}
