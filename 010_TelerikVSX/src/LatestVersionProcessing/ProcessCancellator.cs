/*
 * Calls Cancel on a monitored process as background work, and reports completion when that process
 * raises Complete, not when Cancel returns.
 */
using System;

namespace Telerik.VSX.LatestVersionProcessing {
    /// <summary>
    /// Handles the cancellation of a Process in a background thread.
    /// </summary>
    internal class ProcessCancellator : BackgroundWorkDisguise, IProcessCancellator {
        private IMonitoredProcess processToCancel;

        public ProcessCancellator() {

        }

        public void CancelProcess(IMonitoredProcess processToCancel) {
            this.processToCancel = processToCancel;
            // The Complete handler is attached before the background work starts, so a Complete
            // raised while Cancel runs still reaches OnComplete.
            this.processToCancel.Complete += ProcessToCancel_Complete;

            StartBackgroundWork();
        }

        protected override void DoWorkInBackground() {
            processToCancel.Cancel();
        }

        private void ProcessToCancel_Complete(object sender, EventArgs e) {
            OnComplete();
        }
    }

}
