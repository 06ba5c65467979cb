// Part of the Visual Studio stand-in: the shell service (SVsShell/IVsShell).
namespace DevEnv
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    public partial class VsShell : IVsShell
    {
        private readonly string installDirectory;

        public VsShell(string installDirectory)
        {
            this.installDirectory = installDirectory;
        }

        public int GetProperty(int propid, out object pvar)
        {
            switch ((__VSSPROPID)propid)
            {
                case __VSSPROPID.VSSPROPID_InstallDirectory:
                    pvar = this.installDirectory;
                    return VSConstants.S_OK;
                case __VSSPROPID.VSSPROPID_Zombie:
                    pvar = false;
                    return VSConstants.S_OK;
                case __VSSPROPID.VSSPROPID_IsInCommandLineMode:
                    pvar = false;
                    return VSConstants.S_OK;
                case __VSSPROPID.VSSPROPID_VirtualRegistryRoot:
                    pvar = @"Software\Microsoft\VisualStudio\17.0";
                    return VSConstants.S_OK;
                default:
                    pvar = null;
                    return VSConstants.E_NOTIMPL;
            }
        }

        public int AdviseShellPropertyChanges(IVsShellPropertyEvents pSink, out uint pdwCookie)
        {
            pdwCookie = 1;
            return VSConstants.S_OK;
        }

        public int UnadviseShellPropertyChanges(uint dwCookie)
        {
            return VSConstants.S_OK;
        }
    }
}
