using System;
using System.ComponentModel;

namespace Telerik.VSX.LatestVersionProcessing {
    /// <summary>
    /// Handles executing of a single Delegate in a separate BackgroundWorker Thread.
    /// </summary>
    internal class OperationExecutor : BackgroundWorkDisguise {
        /// <summary>
        /// The single BackgroundWorker throws InvalidOperationException if it is started again
        /// while still busy.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        private object[] parameters;
        private Delegate del;
        private Exception error;

        public OperationExecutor() {
            worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Stores the delegate for the worker thread; calling again replaces the stored one.
        /// An exception the delegate throws is thrown here once the work has ended.
        /// </summary>
        public void ExecuteOperation(Delegate del, object[] parameters) {
            this.del = del;
            this.parameters = parameters;
            
            StartBackgroundWork();
            if (this.error != null) {
                throw this.error;
            }
        }

        protected override void DoWorkInBackground() {
            worker.RunWorkerAsync();
        }

        #region Event Handlers

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            this.error = e.Error;
            OnComplete();
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e) {
            // Runs on the worker thread. The delegate is invoked dynamically with the stored parameters, so
            // an exception it throws is wrapped in TargetInvocationException.
            del.DynamicInvoke(parameters);
        }

        #endregion
    }
}
