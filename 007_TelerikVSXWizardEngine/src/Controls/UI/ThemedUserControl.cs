using System.Windows.Controls;
using Telerik.VSX.Shell;

namespace Telerik.VSX.WizardEngine.Controls.UI
{
    /// <summary>
    /// A WPF user control that takes its look from the current Visual Studio theme.
    /// </summary>
    public class ThemedUserControl : UserControl
    {
        public ThemedUserControl()
        {
            this.Resources.MergedDictionaries.Add(new CurrentTheme());
        }
    }
}
