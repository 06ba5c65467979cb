using Telerik.WizardFramework.UI;

namespace Telerik.WizardFramework.ScenarioDriven
{
    /// <summary>
    /// Contains the necessary logic to initialize a ScenarioSelector wizard with data from a Dispatcher.
    /// </summary>
    public class ScenarioSelectorWizard : Wizard
    {
        private IWizardContext wizardControlContext;

        public ScenarioSelectorWizard(IWizardContext wizardControlContext, IDispatcher dispatcher, IWizardUI ui, PageCreator createPage)
            : base(dispatcher, ui, createPage)
        {
            this.wizardControlContext = wizardControlContext;

            this.EnsureInitialized();
        }

        /// <summary>
        /// Initializes the scenario selector wizard with data from the dispatcher before a page is shown.
        /// </summary>
        protected override void OnBeforeShow(bool movingNext)
        {
            base.OnBeforeShow(movingNext);

            // Init happens only when moving forward, so going back keeps the page's earlier state.
            if (movingNext)
            {
                // Pages that are not scenario pages are shown without Init.
                if (this.CurrentPage is IScenarioWizardPage)
                {
                    ((IScenarioWizardPage)this.CurrentPage).Init(this.Dispatcher.CurrentPage, this.wizardControlContext, this.Dispatcher.GetAllGatheredData());
                }
            }
        }
    }
}
