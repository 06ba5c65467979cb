// Stand-in for the vendor's WPF modern theme resources type that the shell's common XAML keeps loaded.
namespace Telerik.Windows.Controls.External
{
    public class ModernThemeExternal
    {
    }
}
