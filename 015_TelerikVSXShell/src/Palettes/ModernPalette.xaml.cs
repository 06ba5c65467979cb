/*
 * Resource dictionary whose content InitializeComponent loads from its XAML.
 */
using System.Windows;

namespace Telerik.VSX.Shell.Palettes
{

    public partial class ModernPalette : ResourceDictionary
    {
        public ModernPalette()
        {
            this.InitializeComponent();
        }
    }
}
