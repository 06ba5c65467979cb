/*
 * Defines the CloseOnEscape attached property. Setting it true on a Window hooks a KeyDown handler
 * that closes the window when Escape is pressed, and setting it false unhooks it. Other objects
 * accept the value with no effect.
 */
using System.Windows;

namespace Telerik.VSX.Shell.WindowAdapters
{
    public static class WindowUtilities
    {
        public static readonly DependencyProperty CloseOnEscapeProperty =
    DependencyProperty.RegisterAttached(
    "CloseOnEscape",
    typeof(bool),
    typeof(WindowUtilities),
    new FrameworkPropertyMetadata(false, new PropertyChangedCallback(CloseOnEscapeChanged)));

        public static bool GetCloseOnEscape(DependencyObject d)
        {
            return (bool)(d.GetValue(CloseOnEscapeProperty));
        }

        public static void SetCloseOnEscape(DependencyObject d, bool value)
        {
            d.SetValue(CloseOnEscapeProperty, value);
        }

        /// <summary>
        /// This runs only when the value actually changes, so setting true twice does not add a
        /// second handler.
        /// </summary>
        static void CloseOnEscapeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            if (window != null)
            {
                if ((bool)e.NewValue)
                {
                    window.KeyDown += new System.Windows.Input.KeyEventHandler(Window_KeyDown);
                }
                else
                {
                    // A new delegate for the same static method compares equal, so this removes
                    // the earlier one.
                    window.KeyDown -= new System.Windows.Input.KeyEventHandler(Window_KeyDown);
                }
            }
        }

        static void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                if (e.Key == System.Windows.Input.Key.Escape)
                {
                    window.Close();
                }
            }
        }
    }
}
