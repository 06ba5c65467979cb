/*
 * Code-behind for a themed user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Controls.UI
{
    public partial class BusyIndicator : ThemedUserControl
    {
        public BusyIndicator()
        {
            InitializeComponent();
        }
    }
}
