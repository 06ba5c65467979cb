/*
 * Event data carrying the DTE project that has just become selected; it is set once in the
 * constructor and is read-only afterwards.
 */
using System;
using EnvDTE;

namespace Telerik.VSX.Helpers
{
    internal class SelectedProjectChangeEventArgs : EventArgs
    {
        public SelectedProjectChangeEventArgs(Project newProject)
        {
            NewSelectedProject = newProject;
        }

        public Project NewSelectedProject { get; private set; }
    }
}
