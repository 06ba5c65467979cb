// Part of the Visual Studio stand-in: the UI shell service (SVsUIShell/IVsUIShell). It runs a
// posted command (MenuCommandService.GlobalInvoke posts through it) at once; Visual Studio's own
// commands, which open its dialogs, are recorded instead of shown.
namespace DevEnv
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell.Interop;

    public partial class VsUIShell : IVsUIShell
    {
        private readonly VsHost host;

        public VsUIShell(VsHost host)
        {
            this.host = host;
            this.OpenedDialogs = new List<string>();
        }

        /// <summary>
        /// The dialogs Visual Studio's commands would have opened, with their argument
        /// (e.g. AddNewProject "category" "template").
        /// </summary>
        public List<string> OpenedDialogs { get; private set; }

        public int PostExecCommand(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn)
        {
            if (pguidCmdGroup == typeof(VSConstants.VSStd97CmdID).GUID)
            {
                var dialog = ((VSConstants.VSStd97CmdID)nCmdID) + (pvaIn == null ? string.Empty : " " + pvaIn);
                this.OpenedDialogs.Add(dialog);
                Console.WriteLine("[devenv] dialog opened: " + dialog);
                return VSConstants.S_OK;
            }
            return this.host.Execute(pguidCmdGroup, nCmdID);
        }
    }
}
