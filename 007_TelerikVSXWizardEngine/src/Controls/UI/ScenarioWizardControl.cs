using System.ComponentModel;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.Controls.UI
{
    /// <summary>
    /// Base of the WPF views of wizard controls; derived views keep their event handlers in
    /// Events.
    /// </summary>
    public class ScenarioWizardControl : ThemedUserControl, IWizardControlUI
    {
        private readonly EventHandlerList events = new EventHandlerList();

        protected EventHandlerList Events
        {
            get { return this.events; }
        }
    }
}
