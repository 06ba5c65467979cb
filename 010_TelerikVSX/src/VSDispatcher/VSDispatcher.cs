using System;
using Microsoft.VisualStudio.Shell;

namespace Telerik.VSX.VSDispatcher
{
    /// <summary>
    /// Queues actions to Visual Studio's UI thread without waiting for them.
    /// </summary>
    public class VSDispatcher : IVSDispatcher
    {
        public void BeginInvoke(Delegate method, params object[] args)
        {
            ThreadHelper.Generic.BeginInvoke(() => method.DynamicInvoke(args));
        }
    }
}
