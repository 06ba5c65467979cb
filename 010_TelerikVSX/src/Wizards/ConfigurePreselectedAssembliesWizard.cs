/*
 * Extends the configure-assembly wizard so that distribution items named in a semicolon-separated
 * "RequiredDistributionReferences" property start out checked. InitModel first lets the base read
 * the main load information, then checks for this key. It splits the value into names and marks
 * each matching entry in the model's DistributionItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.Wizards.UI;

using Telerik.VSX.DistributionListing;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.Helpers;

namespace Telerik.VSX.Wizards
{
    internal abstract class ConfigurePreselectedAssembliesWizard<TModel, TUI> : ConfigureAssemblyWizard<TModel, TUI>
        where TModel : ConfigureAssemblyWizardViewModel
        where TUI : ConfigureAssemblyWizardUI
    {
        public ConfigurePreselectedAssembliesWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }
        
        protected override void InitModel(Telerik.WizardFramework.IPropertyDataDictionary allPropertyValues, WizardEngine.WizardContext context)
        {
            base.InitModel(allPropertyValues, context);
            if (!allPropertyValues.ContainsKey("RequiredDistributionReferences"))
            {
                throw new ArgumentException(PropertyDataHelper.GetMissingPropertyDataString("RequiredDistributionReferences"));
            }
            IList<string> preselectedAssemblies = GetPreselectedAssemblies(allPropertyValues);
            PreselectAssemblies(preselectedAssemblies);
        }

        private IList<string> GetPreselectedAssemblies(Telerik.WizardFramework.IPropertyDataDictionary allPropertyValues)
        {
            string concateneted = (string)allPropertyValues["RequiredDistributionReferences"].Value;
            // The split does no trimming, so "A;B" gives "A" and "B", but "A; B" gives " B", which
            // matches no assembly name.
            string[] splitted = concateneted.Split(';');
            return splitted;
        }

        private void PreselectAssemblies(IList<string> preselectedAssemblies)
        {
            foreach (var assembly in preselectedAssemblies)
            {
                // This is an exact, case-sensitive match on the assembly's simple name, and only
                // the first matching item is checked. Names with no match are skipped silently,
                // including the empty entry left by a trailing ';'.
                var item = Model.DistributionItems.FirstOrDefault(a => a.Item.AssemblyWrap.AssemblyName.Name == assembly);
                if (item != null)
                {
                    item.IsChecked = true;
                }
            }
        }
    }
}
