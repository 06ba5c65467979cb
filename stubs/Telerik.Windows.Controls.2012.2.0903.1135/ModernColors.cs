// Stand-in for the vendor's WPF modern theme palette: the colors a theme reads, set by the VS theme updater.
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class ModernColors
    {
        private static readonly ModernColors paletteInstance = new ModernColors();

        public static ModernColors PaletteInstance
        {
            get { return paletteInstance; }
        }

        public Color BasicColor { get; set; }

        public Color MainColor { get; set; }

        public Color MarkerColor { get; set; }

        public Color AccentColor { get; set; }

        public Color StrongColor { get; set; }

        public Color ValidationColor { get; set; }

        public Color AlternativeColor { get; set; }
    }
}
