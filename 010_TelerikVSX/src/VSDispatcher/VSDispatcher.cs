using System;
using Microsoft.VisualStudio.Shell;

namespace Telerik.VSX.VSDispatcher
{
    /// <summary>
    /// Queues actions to Visual Studio's UI thread without waiting for them.
    /// </summary>
    public class VSDispatcher : IVSDispatcher
    {
        public void BeginInvoke(Action action)
        {
            ThreadHelper.Generic.BeginInvoke(action);
        }
    }
}
