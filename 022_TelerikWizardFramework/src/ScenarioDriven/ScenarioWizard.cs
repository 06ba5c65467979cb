using Telerik.WizardFramework.UI;

namespace Telerik.WizardFramework.ScenarioDriven
{
    /// <summary>
    /// Represents a ScenarioWizard designed to orchestrate the user experience 
    /// between a set of similar pages having the same behavior.
    /// </summary>
    public class ScenarioWizard : Wizard
    {
        private IWizardContext wizardControlContext;

        public ScenarioWizard(IWizardContext wizardControlContext, IDispatcher dispatcher, IWizardUI ui, PageCreator createPage)
            : base(dispatcher, ui, createPage)
        {
            this.wizardControlContext = wizardControlContext;

            this.EnsureInitialized();
        }

        /// <summary>
        /// Initializes the scenario wizard with data from the dispatcher.
        /// </summary>
        protected override void OnBeforeShow(bool movingNext)
        {
            base.OnBeforeShow(movingNext);

            // The cast throws if the current page is not an IScenarioWizardPage; every page of
            // this wizard must implement it.
            if (movingNext)
            {
                ((IScenarioWizardPage)this.CurrentPage).Init(this.Dispatcher.CurrentPage, this.wizardControlContext, this.Dispatcher.GetAllGatheredData());
            }
        }
    }
}
