using System;
using System.Diagnostics.CodeAnalysis;
using Telerik.VSX.Controls.Models;
using Telerik.VSX.Controls.UI;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using AdditionalWarning = Telerik.VSX.Controls.UI.AdditionalWarning;

namespace Telerik.VSX.Controls
{
    /// <summary>
    /// Wizard control which displays a warning text that can be shown or hidden.
    /// </summary>
    internal class Warning : WizardControl<WarningModel, AdditionalWarning>
    {
        /// <summary>
        /// Used both as the editor attribute name and as the key in the property dictionary.
        /// </summary>
        private const string VisiblePropertyName = "Visible";

        /// <summary>
        /// Initializes a new instance of the <see cref="Warning"/> class with 
        /// the specified <see cref="FieldInfo"/> instance.
        /// </summary>
        /// <param name="fieldInfo">
        /// A <see cref="FieldInfo"/> instance that will be used for the initialization of the control.
        /// </param>
        public Warning(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
            // Set the initial state of the control as valid since the control always contains valid value.
            SetValidState(true);
        }

        /// <inheritdoc />
        public override void ReInit(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            // Set the visual property value as the text of the UI control.
            this.Model.Visible = this.GetVisibleState(allPropertyValues);
            // Re-init refreshes visibility only; the text stays as set from the editor attributes
            // in InitModel.
            this.UI.SetVisibility(this.Model.Visible);
        }

        /// <inheritdoc />
        protected override void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            // Set the model.
            var editorInfo = this.FieldInfo.Editor;
            // Missing attributes fall back to empty text and a visible warning.
            Model.Text = SafeGetAttributeValue(editorInfo.CustomAttributes, "Text", string.Empty);
            Model.Visible = SafeGetAttributeValue(editorInfo.CustomAttributes, VisiblePropertyName, true);
        }

        /// <inheritdoc />
        protected override void InitUI()
        {
            this.UI.SetWarning(this.Model.Text);
            this.UI.SetVisibility(this.Model.Visible);
        }

        /// <inheritdoc />
        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new WarningModel();
        }

        /// <inheritdoc />
        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlUI CreateUI()
        {
            return new AdditionalWarning();
        }

        /// <summary>
        /// A missing Visible property means visible, matching the default in InitModel.
        /// </summary>
        private bool GetVisibleState(IPropertyDataDictionary allPropertyValues)
        {
            if (allPropertyValues.ContainsKey(Warning.VisiblePropertyName))
            {
                // Convert.ToBoolean accepts a bool or strings such as "True"/"false"; any other
                // string throws FormatException.
                return Convert.ToBoolean(allPropertyValues[Warning.VisiblePropertyName].Value);
            }

            return true;
        }
    }
}
