/*
 * Wraps a WPF window for display inside Visual Studio, with interop helpers for Win32 window
 * styles and monitors. The constructor takes the DTE service, builds the window through the
 * overridable CreateWindow and turns on close-on-Escape. Outside the designer it also makes the
 * Visual Studio main window the owner. SetDefaultPosition centres the window over Visual Studio or
 * its screen.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using EnvDTE;
using EnvDTE80;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Telerik.VSX.Shell.WindowAdapters
{
    public class WindowAdapter
    {
        private readonly DTE dte;

        public WindowAdapter()
        {
            this.dte = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DTE)) as DTE;
            // Called from the constructor, so an override runs before any derived constructor body
            // and must not rely on fields that body sets.
            Window = CreateWindow();
            WindowUtilities.SetCloseOnEscape(Window, true);
            bool InDesignMode = System.ComponentModel.DesignerProperties.GetIsInDesignMode(Window);
            if (!InDesignMode)
            {
                this.SetOwner();
            }
        }

        public System.Windows.Window Window { get; private set; }

        public IntPtr DteMainWindowHwnd
        {
            get
            {
                return this.dte.MainWindow.HWnd;
            }
        }

        public virtual bool? ShowDialog()
        {
            return this.Window.ShowDialog();
        }

        public void Show()
        {
            this.Window.Show();
        }

        public void SetDefaultPosition()
        {
            var dteWindow = System.Windows.Forms.Screen.FromHandle(this.dte.MainWindow.HWnd);

            Rectangle screen = dteWindow.Bounds;

            double left = screen.Left;
            double top = screen.Top;
            double width = screen.Right - screen.Left;
            double height = screen.Bottom - screen.Top;

            var dteMainWindow = this.dte.MainWindow;
            // When Visual Studio is maximized the screen bounds are used; otherwise the main
            // window's own position and size are used.
            if (dteMainWindow.WindowState != vsWindowState.vsWindowStateMaximize)
            {
                top = dteMainWindow.Top;
                left = dteMainWindow.Left;
                width = dteMainWindow.Width;
                height = dteMainWindow.Height;
            }

            // Example: maximized on a 1920x1080 screen at 0,0 with an 800x600 window gives Left
            // 560 and Top 240. Width and Height need explicit values here, since WPF leaves them
            // NaN by default.
            this.Window.Left = left + (width - this.Window.Width) / 2;
            this.Window.Top = top + (height - this.Window.Height) / 2;
        }

        protected virtual System.Windows.Window CreateWindow()
        {
            return new System.Windows.Window();
        }

        private void SetOwner()
        {
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(this.Window);
            windowInteropHelper.Owner = this.dte.MainWindow.HWnd;
        }
    }

    static class WindowExtensions
    {
        [DllImport("User32")]
        internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        [DllImport("User32")]
        internal static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("User32")]
        static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);
        internal static void HideMinimizeAndMaximizeButtons(this System.Windows.Window window)
        {
            const int GWL_STYLE = -16;

            const int WS_MINIMIZEBOX = 0x00020000;
            const int WS_MAXIMIZEBOX = 0x00010000;


            // The handle is zero until the window's native window exists, so call this after that
            // point.
            IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
            var value = GetWindowLong(hwnd, GWL_STYLE);
            SetWindowLong(hwnd, GWL_STYLE, value & ~WS_MINIMIZEBOX & ~WS_MAXIMIZEBOX);
        }

        internal static IntPtr GetMonitorNearestToWindow(IntPtr windowHandle)
        {
            const int MONITOR_DEFAULTTONEAREST = 0x00000002;
            // Returns the nearest monitor even when the window lies outside every monitor.
            return MonitorFromWindow(windowHandle, MONITOR_DEFAULTTONEAREST);
        }
    }
}
