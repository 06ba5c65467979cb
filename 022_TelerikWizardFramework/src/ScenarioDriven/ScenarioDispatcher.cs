/*
 * A dispatcher whose pages come from the scenario's wizard definition. Its predefined data
 * combines the values assigned to PredefinedData with the scenario's own predefined entries. The
 * combined dictionary is built on first read and kept until PredefinedData is assigned again.
 */
namespace Telerik.WizardFramework.ScenarioDriven
{
    /// <summary>
    /// Implementation for dispatching of data between the scenario pages.
    /// </summary>
    public class ScenarioDispatcher : Dispatcher
    {
        private IScenarioDef scenario;
        private bool predefinedDataInitialized;
        private IPropertyDataDictionary mergedPredefinedData;
        
        /// <summary>
        /// The base constructor creates the container and adds the pages before the scenario field
        /// is set, so CreatePageContainer cannot use the scenario.
        /// </summary>
        public ScenarioDispatcher(IScenarioDef scenarioDef)
            : base(scenarioDef.Wizard.Pages)
        {
            scenario = scenarioDef;
        }        

        public IScenarioDef Scenario
        {
            get { return scenario; }
        }

        public override IPropertyDataDictionary PredefinedData
        {
            get {
                EnsureMergedPredefinedDataInitialized();
                return mergedPredefinedData; 
            }
            set
            {
                // Clearing the flag makes the next read rebuild the merge from the new value.
                predefinedDataInitialized = false;
                base.PredefinedData = value;
            }
        }

        protected override IWizardItemContainer CreatePageContainer()
        {
            return new Telerik.WizardFramework.WizardItemContainer();
        }

        private void EnsureMergedPredefinedDataInitialized()
        {
            // The merge runs once and its result is kept until PredefinedData is assigned again.
            if (predefinedDataInitialized == false)
            {
                mergedPredefinedData = new PropertyDataDictionary();

                // The assigned value is enumerated without a null check, so PredefinedData must
                // have been assigned, even an empty dictionary, before its first read.
                foreach (var item in base.PredefinedData)
                {
                    mergedPredefinedData[item.Key] = item.Value;
                }

                foreach (var entry in Scenario.PredefinedData)
                {
                    // Add throws ArgumentException when a scenario key repeats or matches an
                    // assigned key.
                    mergedPredefinedData.Add(entry.Key, entry.PropertyData);
                }

                // The flag is set only after both loops complete, so a throw leaves it false and
                // the next read retries the merge.
                predefinedDataInitialized = true;
            }
        }
    }
}
