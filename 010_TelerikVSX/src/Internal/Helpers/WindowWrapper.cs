using System;
using System.Windows.Forms;

namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// A native window handle, such as Visual Studio's main window, as a window owner.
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
