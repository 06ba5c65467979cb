/*
 * Base for scenario page controllers that take their title and error text from a page definition
 * supplied to Init, which must run before ErrorString is read. Init stores the definition and the
 * wizard context, hides the page UI and sets its title.
 */
using Telerik.WizardFramework.UI;

namespace Telerik.WizardFramework.ScenarioDriven
{
    /// <summary>
    /// Abstract base class for scenario-driven wizards and IWizardPage implementations.
    /// </summary>
    /// <typeparam name="TUI">The type of the IPageUI implementation used with this page.</typeparam>
    public abstract class ScenarioPageController<TUI> : WizardPageController<TUI>, IScenarioWizardPage
        where TUI : IScenarioPageUI
    {
        private IWizardPageDef pageDefinition;

        /// <summary>
        /// Reads the definition stored by Init, so before Init it dereferences null.
        /// </summary>
        public override string ErrorString
        {
            get { return PageDefinition.ErrorString; }
        }

        protected IWizardPageDef PageDefinition
        {
            get { return pageDefinition; }
        }

        /// <summary>
        /// Set only by Init.
        /// </summary>
        protected IWizardContext WizardContext { get; private set; }
        
        public virtual void Init(IWizardPageDef pageDefinition, IWizardContext wizardContext, IPropertyDataDictionary allGatheredData)
        {
            this.pageDefinition = pageDefinition;
			this.WizardContext = wizardContext;

            // Reading UI creates it through CreateUI on first access; the UI is hidden before the
            // title is set.
            TUI ui = UI;
            ui.Visible = false;
            UI.SetTitle(PageDefinition.Title);
        }

        public override void PostAddToControls()
        {
        }
    }
}
