// Stand-in for the vendor's WPF RadButton: a plain WPF button.
namespace Telerik.Windows.Controls
{
    public class RadButton : System.Windows.Controls.Button
    {
    }
}
