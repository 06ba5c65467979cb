/*
 * Subscribes to Visual Studio's project document tracking service and turns every source control
 * status change it reports into a SolutionAddedToSourceControl event. Activate fetches the service
 * through the global service provider, registers this object and keeps the returned cookie.
 * Deactivate hands the cookie back and clears both fields, so the two can be called again in turn.
 * Only OnAfterSccStatusChanged acts; each other callback ignores its arguments and returns S_OK.
 * Activate and Deactivate share the two fields, and a null service marks the inactive state.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Tells when the source control state of the solution's files changes, which is what
    /// happens when the solution is added to source control. Listeners check the solution's
    /// binding themselves, since the state can change before the binding is complete.
    /// </summary>
    public class SourceControlStateMonitor : IVsTrackProjectDocumentsEvents2
    {
        /// <summary>
        /// Null while not subscribed; Activate and Deactivate both test it to decide whether there
        /// is work to do.
        /// </summary>
        private IVsTrackProjectDocuments2 trackProjectDocuments;
        /// <summary>
        /// The subscription id returned by AdviseTrackProjectDocumentsEvents; it means nothing
        /// unless trackProjectDocuments is set.
        /// </summary>
        private uint cookie;

        /// <summary>
        /// Raised with EventArgs.Empty, so handlers learn nothing about which projects or files
        /// changed.
        /// </summary>
        public event EventHandler SolutionAddedToSourceControl;

        /// <summary>
        /// Starts listening to Visual Studio's project document events.
        /// </summary>
        public void Activate()
        {
            // A second Activate while subscribed returns here, so the service never holds two
            // registrations of this object.
            if (this.trackProjectDocuments != null)
            {
                return;
            }

            // When the service is unavailable the cast yields null, the monitor stays inactive and
            // a later Activate tries again.
            this.trackProjectDocuments = ServiceProvider.GlobalProvider.GetService(typeof(SVsTrackProjectDocuments)) as IVsTrackProjectDocuments2;
            if (this.trackProjectDocuments != null)
            {
                // The cookie written here is what Deactivate must pass back to end this
                // subscription.
                ErrorHandler.ThrowOnFailure(this.trackProjectDocuments.AdviseTrackProjectDocumentsEvents(this, out this.cookie));
            }
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Deactivate()
        {
            // Calling Deactivate before Activate, or twice, does nothing.
            if (this.trackProjectDocuments == null)
            {
                return;
            }

            this.trackProjectDocuments.UnadviseTrackProjectDocumentsEvents(this.cookie);
            // Clearing the field lets a later Activate subscribe again.
            this.trackProjectDocuments = null;
            this.cookie = 0;
        }

        /// <summary>
        /// Fires for any batch of status changes, whatever cProjects and cFiles hold, even zero.
        /// </summary>
        public int OnAfterSccStatusChanged(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, uint[] rgdwSccStatus)
        {
            // The handler is copied first, so a listener removed on another thread between the
            // null test and the call cannot leave a null delegate to invoke.
            var handler = this.SolutionAddedToSourceControl;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// The remaining callbacks exist only to fulfil IVsTrackProjectDocumentsEvents2; the query
        /// ones leave their result arrays unchanged.
        /// </summary>
        public int OnQueryAddFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSQUERYADDFILEFLAGS[] rgFlags, VSQUERYADDFILERESULTS[] pSummaryResult, VSQUERYADDFILERESULTS[] rgResults)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterAddFilesEx(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSADDFILEFLAGS[] rgFlags)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterAddDirectoriesEx(int cProjects, int cDirectories, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSADDDIRECTORYFLAGS[] rgFlags)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterRemoveFiles(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSREMOVEFILEFLAGS[] rgFlags)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterRemoveDirectories(int cProjects, int cDirectories, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSREMOVEDIRECTORYFLAGS[] rgFlags)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryRenameFiles(IVsProject pProject, int cFiles, string[] rgszMkOldNames, string[] rgszMkNewNames, VSQUERYRENAMEFILEFLAGS[] rgFlags, VSQUERYRENAMEFILERESULTS[] pSummaryResult, VSQUERYRENAMEFILERESULTS[] rgResults)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterRenameFiles(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgszMkOldNames, string[] rgszMkNewNames, VSRENAMEFILEFLAGS[] rgFlags)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryRenameDirectories(IVsProject pProject, int cDirs, string[] rgszMkOldNames, string[] rgszMkNewNames, VSQUERYRENAMEDIRECTORYFLAGS[] rgFlags, VSQUERYRENAMEDIRECTORYRESULTS[] pSummaryResult, VSQUERYRENAMEDIRECTORYRESULTS[] rgResults)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterRenameDirectories(int cProjects, int cDirs, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgszMkOldNames, string[] rgszMkNewNames, VSRENAMEDIRECTORYFLAGS[] rgFlags)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryAddDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSQUERYADDDIRECTORYFLAGS[] rgFlags, VSQUERYADDDIRECTORYRESULTS[] pSummaryResult, VSQUERYADDDIRECTORYRESULTS[] rgResults)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Like the other callbacks, removal queries are not inspected here.
        /// </summary>
        public int OnQueryRemoveFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSQUERYREMOVEFILEFLAGS[] rgFlags, VSQUERYREMOVEFILERESULTS[] pSummaryResult, VSQUERYREMOVEFILERESULTS[] rgResults)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryRemoveDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSQUERYREMOVEDIRECTORYFLAGS[] rgFlags, VSQUERYREMOVEDIRECTORYRESULTS[] pSummaryResult, VSQUERYREMOVEDIRECTORYRESULTS[] rgResults)
        {
            return VSConstants.S_OK;
        }
    }
}
