using System.Windows;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.UI;

namespace Telerik.VSX.WizardFramework.Pages
{
    /// <summary>
    /// Shows the views of a page's field controls one under another.
    /// </summary>
    internal class DynamicPageUI : ScenarioPageUI, IDynamicPageUI
    {
        /// <summary>
        /// The page adds its controls from the last field to the first, so each one goes on top and
        /// the fields show in their scenario order.
        /// </summary>
        public void AddControl(IWizardControl control)
        {
            this.DataInputContainer.Items.Insert(0, (UIElement)control.UI);
        }
    }
}
