using System;

namespace Telerik.VSX.VSDispatcher
{
    /// <summary>
    /// Runs actions on Visual Studio's UI thread.
    /// </summary>
    public interface IVSDispatcher
    {
        void BeginInvoke(Action action);
    }
}
