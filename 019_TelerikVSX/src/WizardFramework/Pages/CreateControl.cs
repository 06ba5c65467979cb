using Telerik.VSX.WizardEngine.Configuration;

namespace Telerik.VSX.WizardFramework.Pages
{
    /// <summary>
    /// Creates the wizard control that edits a field.
    /// </summary>
    internal delegate IWizardControl CreateControl(FieldInfo fieldInfo);
}
