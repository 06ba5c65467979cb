using System.Drawing;
using Microsoft.VisualStudio.PlatformUI;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Tells what kind of Visual Studio color theme is in use.
    /// </summary>
    public static class VSThemeHelper
    {
        /// <summary>
        /// A theme is dark when its tool window background is darker than mid grey.
        /// </summary>
        public static bool IsDark()
        {
            Color background = VSColorTheme.GetThemedColor(EnvironmentColors.ToolWindowBackgroundColorKey);
            return background.GetBrightness() < 0.5f;
        }
    }
}
