using System;
using System.Threading;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Runs an action unless another action given to a SingleInstanceExecutor is still running,
    /// in which case the call is skipped.
    /// </summary>
    public class SingleInstanceExecutor
    {
        private static int isRunning;
        private readonly Action action;

        public SingleInstanceExecutor(Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// Runs the action; returns false when it was skipped because another one is running.
        /// </summary>
        public bool Execute()
        {
            if (Interlocked.CompareExchange(ref isRunning, 1, 0) != 0)
            {
                return false;
            }

            try
            {
                this.action();
                return true;
            }
            finally
            {
                Interlocked.Exchange(ref isRunning, 0);
            }
        }
    }
}
