/*
 * Window adapter that shows its window as a modal dialog owned by the Visual Studio main window.
 * The window it creates is a Visual Studio DialogWindow.
 */
namespace Telerik.VSX.Shell
{
    using System;
    using System.Windows;
    using Microsoft.Internal.VisualStudio.PlatformUI;
    using Microsoft.VisualStudio.PlatformUI;
    using Microsoft.VisualStudio.Shell;
    using WindowAdapters;

    internal class VSWindowAdapter : WindowAdapter
    {
        private readonly EnvDTE.DTE dte;

        public VSWindowAdapter()
        {
            this.dte = Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
        }

        public override Nullable<bool> ShowDialog()
        {
            IntPtr owner = this.DteMainWindowHwnd;
            // ShowModal returns an integer, and DialogResultConverter turns it into the nullable
            // bool that WPF dialog callers expect.
            int dialogResult = WindowHelper.ShowModal(this.Window, owner);
            return DialogResultConverter.ToWpfDialogResult(dialogResult);
        }

        protected override Window CreateWindow()
        {
            return new DialogWindow();
        }
    }
}
