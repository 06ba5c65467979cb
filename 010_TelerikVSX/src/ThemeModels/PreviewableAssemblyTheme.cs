using Telerik.VSX.Models;

namespace Telerik.VSX.ThemeModels
{
    /// <summary>
    /// A theme with the image and colors that preview it, listed by display order.
    /// </summary>
    public class PreviewableAssemblyTheme : AssemblyTheme, IDisplayOrder
    {
        public PreviewableAssemblyTheme(string image, ThemeColors colors, int displayOrder, string title, string assemblyPath)
            : base(title, assemblyPath)
        {
            this.Image = image;
            this.Colors = colors;
            this.DisplayOrder = displayOrder;
        }

        public string Image { get; private set; }

        public ThemeColors Colors { get; private set; }

        public int DisplayOrder { get; private set; }
    }
}
