/*
 * Builds the resource dictionary that hands out the active theme: each CurrentTheme merges one
 * shared ThemeBase, created lazily on first use. Before that theme is built, the Telerik modern
 * palette receives a fixed set of colors. VSActivator then picks a theme class for the running
 * Visual Studio and falls back to ModernTheme.
 */
using System.Windows;
using Telerik.VSX.Shell.Themes;
using Telerik.VSX.Shell.Helpers;
using System.Windows.Media;

namespace Telerik.VSX.Shell
{
    public class CurrentTheme : ResourceDictionary
    {
        private static ThemeBase instance;

        public CurrentTheme()
        {
            // Every CurrentTheme merges the same dictionary object, so all of them see one theme.
            this.MergedDictionaries.Add(CurrentTheme.Instance);
        }

        private static ThemeBase Instance
        {
            get
            {
                if (instance == null)
                {
                    // This runs only once, before the theme exists, so the theme's constructor
                    // already sees these palette colors.
                    SetDefaultThemeColors();
                    instance = VSActivator.CreateInstanceOrDefault<ThemeBase>(typeof(ModernTheme));
                }

                return instance;
            }
        }

        internal static void SetDefaultThemeColors()
        {
            Telerik.Windows.Controls.ModernColors.PaletteInstance.BasicColor = (Color)ColorConverter.ConvertFromString("#FFCCCEDB");
            Telerik.Windows.Controls.ModernColors.PaletteInstance.MainColor = (Color)ColorConverter.ConvertFromString("#FFEFEFF2");
            Telerik.Windows.Controls.ModernColors.PaletteInstance.MarkerColor = (Color)ColorConverter.ConvertFromString("#FF1E1E1E");
            Telerik.Windows.Controls.ModernColors.PaletteInstance.AccentColor = (Color)ColorConverter.ConvertFromString("#FF3399FF");
            Telerik.Windows.Controls.ModernColors.PaletteInstance.StrongColor = (Color)ColorConverter.ConvertFromString("#FF717171");
            Telerik.Windows.Controls.ModernColors.PaletteInstance.ValidationColor = (Color)ColorConverter.ConvertFromString("#FFFF0000");
            Telerik.Windows.Controls.ModernColors.PaletteInstance.AlternativeColor = (Color)ColorConverter.ConvertFromString("#FFF6F6F6");
        }
    }
}
