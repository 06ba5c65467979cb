using System.Windows;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.Controls
{
    /// <summary>
    /// A wizard control made of a model, which holds its values, and a view bound to that model.
    /// </summary>
    /// <typeparam name="TModel">The type of the model.</typeparam>
    /// <typeparam name="TUI">The type of the view.</typeparam>
    public abstract class WizardControl<TModel, TUI> : WizardControlBase
        where TModel : IWizardControlModel
        where TUI : IWizardControlUI
    {
        protected WizardControl(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        public TModel Model { get; private set; }

        public TUI UI { get; private set; }

        protected WizardContext WizardContext { get; private set; }

        /// <summary>
        /// Builds the model, then the view, whose data context (for a WPF view) is the model.
        /// </summary>
        public override void CreateChildren()
        {
            this.Model = (TModel)this.CreateModel();
            this.UI = (TUI)this.CreateUI();

            var element = this.UI as FrameworkElement;
            if (element != null)
            {
                element.DataContext = this.Model;
            }
        }

        /// <summary>
        /// Fills the model from the values, then the view from the model.
        /// </summary>
        public override void Init(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            this.WizardContext = context;
            this.InitModel(allPropertyValues, context);
            this.InitUI();
        }

        /// <summary>
        /// By default the model's public property of that name.
        /// </summary>
        public override object GetPropertyValue(string propertyName)
        {
            var property = this.Model.GetType().GetProperty(propertyName);
            if (property == null)
            {
                throw new System.ArgumentException(propertyName);
            }

            return property.GetValue(this.Model, null);
        }

        protected abstract IWizardControlModel CreateModel();

        protected abstract IWizardControlUI CreateUI();

        protected virtual void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
        }

        protected virtual void InitUI()
        {
        }

        protected override object GetUI()
        {
            return this.UI;
        }
    }
}
