// Stand-in for the vendor's WPF RadListBox: a plain WPF list box.
namespace Telerik.Windows.Controls
{
    public class RadListBox : System.Windows.Controls.ListBox
    {
    }
}
