/*
 * Extends the previewable theme model with a Required flag that is fixed at construction and an
 * IsSelected flag that callers may change.
 */
namespace Telerik.WinControls.VSX.Models
{
    using Telerik.VSX.ThemeModels;

    public class WFPreviewableAssemblyTheme : PreviewableAssemblyTheme
    {
        public WFPreviewableAssemblyTheme(string image, ThemeColors colors, int displayOrder, string title, string assemblyPath, bool required)
            : base(image, colors, displayOrder, title, assemblyPath)
        {
            this.Required = required;
        }

        public bool IsSelected { get; set; }

        public bool Required { get; private set; }
    }
}
