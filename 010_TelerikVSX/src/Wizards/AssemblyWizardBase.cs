using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards
{
    /// <summary>
    /// Base of the wizard pages that let the user pick the assemblies of a distribution; the
    /// picked assemblies are handed to the scenario's actions.
    /// </summary>
    internal abstract class AssemblyWizardBase<TModel, TUI> : WizardControl<TModel, TUI>
        where TModel : ConfigureAssemblyWizardViewModel
        where TUI : FrameworkElement, IWizardControlUI
    {
        protected AssemblyWizardBase(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        /// <summary>
        /// Gives the load information and the names of the checked assemblies, and the main
        /// assembly the distribution was read from.
        /// </summary>
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "SelectedAssemblyReferences":
                    return this.GetSelectedAssemblies();
                case "SelectedReferencesNames":
                    return this.GetSelectedItems().Select(i => i.AssemblyWrap.AssemblyName.Name).ToList();
                case "MainAssemblyLoadInformation":
                    return this.Model.MainAssemblyLoadInfo;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            this.Model.WizardContext = (WizardContextUIComponentsBase)context;
        }

        /// <summary>
        /// Gives the load information of the checked assemblies, as a <see cref="List{T}"/>.
        /// </summary>
        protected virtual IList<string> GetSelectedAssemblies()
        {
            return this.GetSelectedItems().Select(i => i.AssemblyWrap.LoadInformation).ToList();
        }

        private IList<Telerik.VSX.DistributionListing.IDistributionItem> GetSelectedItems()
        {
            return this.Model.DistributionItems.Where(i => i.IsChecked).Select(i => i.Item).ToList();
        }
    }
}
