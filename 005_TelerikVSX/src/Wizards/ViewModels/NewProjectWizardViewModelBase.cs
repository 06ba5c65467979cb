/*
 * Base for new-project wizard pages. It lazily creates a language selector, a distribution chooser
 * and a project selector, and forwards changes from the first two into the third. A language
 * change copies Language into the project selector. A non-null current distribution copies its
 * Version into the selector. Subclasses supply the distribution chooser and project selector
 * factories. WizardContext must be set before DistributionChooserViewModel is first read, because
 * it is passed to the factory at that point.
 */
using System.ComponentModel;
using Telerik.VSX.Models;
using Telerik.VSX.ViewModels;
using Telerik.VSX.WizardEngine.Controls.Models;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards.ViewModels
{
    /// <summary>
    /// This is the base class for the new project wizard view models
    /// </summary>
    /// <typeparam name="T">generic type of the available project types</typeparam>
    /// <typeparam name="Y">generic type of the project selector</typeparam>
    internal abstract class NewProjectWizardViewModelBase<T, Y> : ViewModelBase, IWizardControlModel
        where T : ProjectTypeModelBase
        where Y : ProjectTypeSelectorViewModelBase<T>
    {
        /// <summary>
        /// Each child view model is created on first access and kept for the life of this instance.
        /// </summary>
        private LanguageSelectorViewModel languageSelectorViewModel;
        private DistributionChooserViewModel distributionChooserViewModel;
        private Y projectSelectorViewModel;

        protected abstract DistributionChooserViewModel CreateDistributionChooserViewModel(WizardContextUIComponentsBase wizardContext);
        protected abstract Y CreateProjectSelectorViewModel();

        public LanguageSelectorViewModel LanguageSelectorViewModel
        {
            get
            {
                if (languageSelectorViewModel == null)
                {
                    languageSelectorViewModel = new LanguageSelectorViewModel();

                    // Attached once at creation, so the handler never runs twice for one change.
                    languageSelectorViewModel.PropertyChanged += OnLanguagePropertyChanged;
                }

                return languageSelectorViewModel;
            }
        }

        public DistributionChooserViewModel DistributionChooserViewModel
        {
            get
            {
                if (distributionChooserViewModel == null)
                {
                    // Passes the current WizardContext; if that is still null at this point, the
                    // chooser is created without one.
                    distributionChooserViewModel = CreateDistributionChooserViewModel(WizardContext);

                    distributionChooserViewModel.PropertyChanged += OnCurrentDistributionPropertyChanged;
                }

                return distributionChooserViewModel;
            }
        }

        public Y ProjectSelectorViewModel
        {
            get
            {
                if (this.projectSelectorViewModel == null)
                {
                    // Not subscribed to; it only receives values pushed from the other two
                    // selectors.
                    projectSelectorViewModel = CreateProjectSelectorViewModel();
                }

                return projectSelectorViewModel;
            }
        }

        public virtual WizardContextUIComponentsBase WizardContext { get; set; }

        /// <summary>
        /// Reacts only to CurrentDistribution changes and ignores a null distribution, so the
        /// selector keeps its last version.
        /// </summary>
        protected virtual void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDistribution")
            {
                if (DistributionChooserViewModel.CurrentDistribution != null)
                {
                    ProjectSelectorViewModel.DistributionVersion = DistributionChooserViewModel.CurrentDistribution.Version;
                }
            }
        }

        /// <summary>
        /// Copies the chosen language into the project selector on each Language change; other
        /// properties are ignored.
        /// </summary>
        protected virtual void OnLanguagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Language")
            {
                ProjectSelectorViewModel.Language = LanguageSelectorViewModel.Language;
            }
        }
    }
}
