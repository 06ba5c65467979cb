/*
 * Composes a new-project wizard page from three lazily created child view models: a language
 * selector, a distribution chooser and a project type selector. When the chooser's
 * CurrentDistribution changes to a non-null value, its Version is copied to the project selector's
 * DistributionVersion. WizardContext should be set before DistributionChooserViewModel is first
 * read, since it is passed to the factory only at creation.
 */
using System.ComponentModel;

using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.WizardEngine.Controls.Models;
using Telerik.VSX.ViewModels;


namespace Telerik.VSX.Wizards.ViewModels
{
    abstract class NewProjectWizardViewModel : ViewModelBase, IWizardControlModel
    {
        private LanguageSelectorViewModel languageSelectorViewModel;
        private DistributionChooserViewModel distributionChooserViewModel;
        private ProjectTypeSelectorViewModel projectSelectorViewModel;

        public LanguageSelectorViewModel LanguageSelectorViewModel
        {
            get
            {
                if (this.languageSelectorViewModel == null)
                {
                    // Built directly, unlike the other two, which come from subclass factories.
                    this.languageSelectorViewModel = new LanguageSelectorViewModel();
                }

                return this.languageSelectorViewModel;
            }
        }

        public DistributionChooserViewModel DistributionChooserViewModel
        {
            get
            {
                if (this.distributionChooserViewModel == null)
                {
                    this.distributionChooserViewModel = this.CreateDistributionChooserViewModel(this.WizardContext);
                    // Subscribed once, when the chooser is created.
                    this.distributionChooserViewModel.PropertyChanged += this.OnCurrentDistributionPropertyChanged;
                }

                return this.distributionChooserViewModel;
            }
        }

        public ProjectTypeSelectorViewModel ProjectSelectorViewModel
        {
            get
            {
                if (this.projectSelectorViewModel == null)
                {
                    this.projectSelectorViewModel = this.CreateProjectSelectorViewModel();
                }

                return this.projectSelectorViewModel;
            }
        }

        public virtual WizardContextUIComponentsBase WizardContext { get; set; }

        protected abstract DistributionChooserViewModel CreateDistributionChooserViewModel(WizardContextUIComponentsBase wizardContext);

        protected abstract ProjectTypeSelectorViewModel CreateProjectSelectorViewModel();

        private void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDistribution")
            {
                if (this.DistributionChooserViewModel.CurrentDistribution != null)
                {
                    // Reading ProjectSelectorViewModel creates the selector if it does not exist
                    // yet; a null CurrentDistribution leaves the last version in place.
                    this.ProjectSelectorViewModel.DistributionVersion = this.DistributionChooserViewModel.CurrentDistribution.Version;
                }
            }
        }
    }
}
