using System;

namespace Telerik.VSX.VSDispatcher
{
    /// <summary>
    /// Runs actions on Visual Studio's UI thread.
    /// </summary>
    public interface IVSDispatcher
    {
        /// <summary>
        /// Queues the delegate with its arguments and returns without waiting for it.
        /// </summary>
        void BeginInvoke(Delegate method, params object[] args);
    }
}
