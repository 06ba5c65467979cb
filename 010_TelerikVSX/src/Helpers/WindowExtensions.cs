/*
 * Makes a WPF window owned by the native window behind a WindowWrapper, so the window stays above
 * its owner.
 */
using System.Windows;
using System.Windows.Interop;
using Telerik.VSX.Internal.Helpers;

namespace Telerik.VSX.Helpers
{
    public static class WindowExtensions
    {
        public static void SetOwner(this Window window, WindowWrapper windowWrapper)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            helper.Owner = windowWrapper.Handle;
        }
    }
}
