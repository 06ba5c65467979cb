// Stand-in for Telerik.WinControls.Themes.TelerikMetroTheme of the vendor's TelerikMetro theme
// assembly: the theme component, known by its name; it holds no styles.
using System.ComponentModel;

namespace Telerik.WinControls.Themes
{
    public class TelerikMetroTheme : Component
    {
        public string ThemeName
        {
            get { return "TelerikMetro"; }
        }
    }
}
