/*
 * Adapts the shell's IVsShellPropertyEvents callback into a .NET event, wrapping each property id
 * and value in a ShellPropertyEventArgs.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Internal.VisualStudio
{
    public class ShellPropertyEventsHelper : IVsShellPropertyEvents
    {
        private EventHandler<ShellPropertyEventArgs> shellPropertyChangeHandler;

        public event EventHandler<ShellPropertyEventArgs> ShellPropertyChange
        {
            add
            {
                this.shellPropertyChangeHandler += value;
            }
            remove
            {
                this.shellPropertyChangeHandler -= value;
            }
        }

        /// <summary>
        /// Returns S_OK whether or not a handler is attached. An exception thrown by a handler
        /// propagates to the caller.
        /// </summary>
        public int OnShellPropertyChange(int propid, object propvalue)
        {
            if (this.shellPropertyChangeHandler != null)
            {
                this.shellPropertyChangeHandler(this, new ShellPropertyEventArgs(propid, propvalue));
            }

            return VSConstants.S_OK;
        }
    }
}
