/*
 * Exposes two distinct plain objects through read-only static properties; each property always
 * returns the same instance, so the objects carry nothing but their identity.
 */
using System.Windows;

namespace Telerik.VSX.Shell
{
    public static class ThemeColors
    {
        public static object WindowForegroundBrush
        {
            get
            {
                return ThemeColors.WindowForegroundBrushObj;
            }
        }

        public static object WindowBackgroundBrush
        {
            get
            {
                return ThemeColors.WindowBackgroundBrushObj;
            }
        }

        static readonly object WindowForegroundBrushObj = new object();
        static readonly object WindowBackgroundBrushObj = new object();
    }
}
