/*
 * Merges ModernPalette first, then lets InitializeComponent load the theme's own XAML resources.
 */
using System.Windows;
using Telerik.VSX.Shell.Palettes;

namespace Telerik.VSX.Shell.Themes
{

    public partial class ModernTheme : ThemeBase
    {
        public ModernTheme()
        {
            this.MergedDictionaries.Add(new ModernPalette());
            this.InitializeComponent();
        }
    }
}
