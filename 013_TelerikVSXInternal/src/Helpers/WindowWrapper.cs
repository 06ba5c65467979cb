using System;
using System.Windows.Forms;

namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// A native window known only by its handle, e.g. the main window of Visual Studio, so it can
    /// own WinForms and WPF windows.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            this.Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
