// Stand-in for two enums of the vendor's WPF controls assembly that the shell's common XAML keeps loaded
// (only their types are named).
namespace Telerik.Windows.Controls
{
    public enum Direction
    {
    }

    public enum InputMode
    {
    }
}
