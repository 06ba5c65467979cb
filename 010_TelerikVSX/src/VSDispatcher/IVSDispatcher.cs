using System;

namespace Telerik.VSX.VSDispatcher
{
    /// <summary>
    /// Runs actions on Visual Studio's UI thread.
    /// </summary>
    public interface IVSDispatcher
    {
        /// <summary>
        /// Queues the method with its arguments (none when null), like Dispatcher.BeginInvoke.
        /// </summary>
        void BeginInvoke(Delegate method, params object[] args);
    }
}
