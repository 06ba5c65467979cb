using System;
using System.ComponentModel;
using System.Threading;
using Telerik.VSX.VSDispatcher;

namespace Telerik.VSX.LatestVersionProcessing {
    /// <summary>
    /// The class handles the execution of a specific async operation, with all of the required UI enabled appropriately.
    /// </summary>
    internal abstract class BaseMonitoredProcess<TResult> : IMonitoredProcess<TResult> {
        private const string ProcessCanceledMessage = "Process canceled!";

        private Thread asyncThread;
        private IVSDispatcher dispatcher;

        private object completeEvent = new object();
        private EventHandlerList events = new EventHandlerList();

        protected abstract ResultOrError<TResult, string> DoAsyncJob();

        public BaseMonitoredProcess() : this(new VSDispatcher.VSDispatcher()) { }

        public BaseMonitoredProcess(IVSDispatcher dispatcher) {
            this.dispatcher = dispatcher;
        }

        #region Public Members

        /// <summary>
        /// Fires when the process is finished
        /// </summary>
        public virtual event EventHandler Complete {
            add {
                events.AddHandler(completeEvent, value);
            }
            remove {
                events.RemoveHandler(completeEvent, value);
            }
        }

        /// <summary>
        /// Holds the result of the operation in a ResultOrError instance.
        /// </summary>
        public virtual ResultOrError<TResult, string> Result { get; protected set; }

        #endregion

        #region Internal Members

        /// <summary>
        /// The async thread that executes the job.
        /// </summary>
        private Thread AsyncThread {
            get {
                if (asyncThread == null) {
                    asyncThread = CreateAsyncThread();
                }

                return asyncThread;
            }
        }

        /// <summary>
        /// Starts the process
        /// </summary>
        public virtual void Start() {
            // The thread is created once and reused; a Thread can be started only once, so a
            // second Start throws ThreadStateException.
            AsyncThread.Start();
        }

        /// <summary>
        /// Cancels the process.
        /// </summary>
        public void Cancel() {
            // Result is set before any abort so a cancelled run reports the cancel message. If the
            // job has already finished, this still replaces its result.
            Result = new ResultOrError<TResult, string>(ProcessCanceledMessage);

            // Only a thread whose state, apart from the Background flag, is Running is aborted.
            if ((AsyncThread.ThreadState & ~ThreadState.Background) == ThreadState.Running) {
                AsyncThread.Abort();
            }
        }

        #endregion

        #region Private Members
        
        private Thread CreateAsyncThread() {
            Thread thread = new Thread(DoAsyncJobAndRaiseCompleteEvent);
            // Background thread, so an unfinished job does not keep the host process alive on
            // exit.
            thread.IsBackground = true;
            return thread;
        }


        private void DoAsyncJobAndRaiseCompleteEvent() {
            Result = DoAsyncJob();
            // The DoAsync operation will have filled the result field.

            Action completeAction = () => {
                EventHandler completeEvent = (EventHandler)events[this.completeEvent];
                if (completeEvent != null) completeEvent(this, EventArgs.Empty);
            };

            // Handlers are queued through the dispatcher rather than called on the job thread;
            // Result is already set when they run.
            dispatcher.BeginInvoke(completeAction, null);
        }

        #endregion
    }
}
