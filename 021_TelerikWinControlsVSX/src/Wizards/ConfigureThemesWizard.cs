/*
 * Collects the theme selection for a wizard step and hands it on as assembly references. InitModel
 * reads the main assembly load information and the incoming reference list, then preselects
 * themes. Required themes are selected first, then themes the project already references, and the
 * first selected theme becomes the preview. The step stays valid only while at least one theme is
 * selected, and it is rechecked whenever SelectedThemes changes. GetPropertyValue later returns
 * the incoming references with the selected themes' assembly paths appended.
 */
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Telerik.VSX.Helpers;
using Telerik.VSX.WizardFramework;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.Models;
using Telerik.WinControls.VSX.Wizards.UI;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.VSX.Internal;

namespace Telerik.WinControls.VSX.Wizards
{
    internal class ConfigureThemesWizard : WizardControl<ConfigureThemesWizardViewModel, ConfigureThemesWizardUI>
    {       
        /// <summary>
        /// Supplies the names of themes the project already references; set once in the
        /// constructor.
        /// </summary>
        private readonly ThemeExtractor themeExtractor;
        /// <summary>
        /// Reference list received in InitModel; read again by GetReferences, so InitModel must run
        /// first.
        /// </summary>
        private IList<string> assemblyReferences;

        public ConfigureThemesWizard(FieldInfo fieldInfo)
            : this(fieldInfo, new WFThemeExtractor())
        {
        }

        /// <summary>
        /// Lets a different ThemeExtractor be passed in; the public constructor passes a
        /// WFThemeExtractor.
        /// </summary>
        protected ConfigureThemesWizard(FieldInfo fieldInfo, ThemeExtractor themeExtractor)
            : base(fieldInfo)
        {
            this.themeExtractor = themeExtractor;           
        }

        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "SelectedAssemblyReferences")
            {
                return this.GetReferences();
            }

            // Only "SelectedAssemblyReferences" is answered; any other name throws with the name
            // as the message.
            throw new System.ArgumentException(propertyName);
        }

        #region WizardControl implementation

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new ConfigureThemesWizardViewModel();
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlUI CreateUI()
        {
            return new ConfigureThemesWizardUI();
        }

        protected override void InitModel(Telerik.WizardFramework.IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            // Both keys are checked before any value is read, so a missing key fails with a
            // descriptive ArgumentException rather than at the casts below.
            if (!allPropertyValues.ContainsKey("MainAssemblyLoadInformation"))
            {
                throw new System.ArgumentException(PropertyDataHelper.GetMissingPropertyDataString("MainAssemblyLoadInformation"));
            }

            if (!allPropertyValues.ContainsKey("SelectedAssemblyReferences"))
            {
                throw new System.ArgumentException(PropertyDataHelper.GetMissingPropertyDataString("SelectedAssemblyReferences"));
            }

            // Throws InvalidCastException if the context is not a WizardContextUIComponentsBase.
            this.Model.WizardContext = (WizardContextUIComponentsBase)context;           
            this.Model.MainAssemblyLoadInfo = (string)allPropertyValues["MainAssemblyLoadInformation"].Value;
            this.assemblyReferences = (IList<string>)allPropertyValues["SelectedAssemblyReferences"].Value;
            // Subscribed before preselection, so selection changes made during setup can also
            // trigger validation.
            this.Model.PropertyChanged += this.OnSelectedThemesPropertyChanged;
            this.TryPreselectThemes();
        }

        protected override void InitUI()
        {
            this.UI.DataContext = this.Model;
        }

        #endregion

        #region Event handlers

        private void OnSelectedThemesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedThemes")
            {
                this.ValidateState();
            }
        }

        #endregion

        private IList<string> GetReferences()
        {
            // Copies the incoming list, so appending theme paths leaves the stored list unchanged;
            // for example, 2 references and 1 selected theme give 3 entries. Paths are appended
            // even if already present.
            var references = new List<string>(this.assemblyReferences);

            foreach (WFPreviewableAssemblyTheme theme in this.Model.SelectedThemes)
            {
                references.Add(theme.AssemblyPath);
            }

            return references;
        }

        private void TryPreselectThemes()
        {
            this.PreselectRequiredThemes();
            this.PreselectReferencedThemes();

            // Null when nothing is selected, so no theme is previewed.
            this.Model.PreviewedTheme = this.Model.SelectedThemes.FirstOrDefault();

            // Called explicitly so the valid state is set even if preselection raised no
            // SelectedThemes change.
            this.ValidateState();
        }

        private void ValidateState()
        {
            bool isValid = this.Model.SelectedThemes.Count > 0;
            this.SetValidState(isValid);
        }

        private void PreselectRequiredThemes()
        {
            var requiredThemes = this.Model.Themes.Where(t => t.Required);

            foreach (WFPreviewableAssemblyTheme theme in requiredThemes)
            {
                theme.IsSelected = true;
            }
        }

        private void PreselectReferencedThemes()
        {
            List<string> referencedThemesNames = this.themeExtractor.GetReferencedThemesNames(this.Model.WizardContext.Project).ToList();
            // An empty list skips matching, leaving only the required themes selected.
            if (referencedThemesNames != null && referencedThemesNames.Count > 0)
            {
                foreach (string themeName in referencedThemesNames)
                {
                    // Titles are compared case-insensitively with the invariant culture, so
                    // "Office2010" matches "office2010"; only the first match is selected, and
                    // names without a match are ignored.
                    WFPreviewableAssemblyTheme foundTheme = this.Model.Themes.FirstOrDefault(t => t.Title.Equals(themeName, System.StringComparison.InvariantCultureIgnoreCase));
                    if (foundTheme != null)
                    {
                        foundTheme.IsSelected = true;
                    }
                }
            }
        }
    }
}
