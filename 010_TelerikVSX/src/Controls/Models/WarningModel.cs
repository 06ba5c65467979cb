namespace Telerik.VSX.Controls.Models
{
	/// <summary>
	/// Text is the warning shown; Visible defaults to false until InitModel sets it.
	/// </summary>
	internal class WarningModel : Telerik.WizardFramework.ScenarioDriven.IWizardControlModel
    {
        /// <summary>
        /// Gets or sets the value of the control.
        /// </summary>
        public string Text { get; set; }

        public bool Visible { get; set; }
    }
}
