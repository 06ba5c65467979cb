using System;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// The control that edits one field of a scenario page.
    /// </summary>
    public interface IWizardControl
    {
        event EventHandler ValidStateChanged;

        event EventHandler BusyStateChanged;

        event EventHandler StateChanged;

        bool IsValid { get; }

        bool IsBusy { get; }

        /// <summary>
        /// The view the page shows for the field.
        /// </summary>
        object UI { get; }

        /// <summary>
        /// Builds the control's model and view.
        /// </summary>
        void CreateChildren();

        /// <summary>
        /// Fills the control from the values its field's inputs map to.
        /// </summary>
        void Init(IPropertyDataDictionary allPropertyValues, IWizardContext context);

        /// <summary>
        /// Refreshes the control when values it reads changed on the same page.
        /// </summary>
        void ReInit(IPropertyDataDictionary allPropertyValues, IWizardContext context);

        /// <summary>
        /// Adds the values the field's outputs name to the page's data.
        /// </summary>
        void PopulateCollectedValues(IPropertyDataDictionary collectedValues);

        StopProcessingResult StopProcessing();

        void PostAddToControls();
    }
}
