/*
 * View model for the new-project wizard. It adds a lazily created HDPI selector view model and
 * plugs in this product's distribution chooser and project-type selector. The project selector is
 * built from the target framework that the wizard context reports when the selector is created.
 */
using Telerik.VSX.ViewModels;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardFramework;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
    internal class NewProjectWizardViewModel : Telerik.VSX.Wizards.ViewModels.NewProjectWizardViewModel
    {
        private Controls.Models.EnableHDPISelectorUIViewModel enableHDPISelectorUIViewModel;

        #region Public members
        public Controls.Models.EnableHDPISelectorUIViewModel EnableHDPISelectorUIViewModel
        {
            get
            {
                // Created on first read and reused afterwards, so every binding shares one
                // instance.
                if (this.enableHDPISelectorUIViewModel == null)
                {
                    this.enableHDPISelectorUIViewModel = new Controls.Models.EnableHDPISelectorUIViewModel();
                }

                return this.enableHDPISelectorUIViewModel;
            }
        }

        protected override DistributionChooserViewModel CreateDistributionChooserViewModel(
            WizardContextUIComponentsBase wizardContext)
        {
            return new WFDistributionChooserViewModel(wizardContext);
        }

        protected override ProjectTypeSelectorViewModel CreateProjectSelectorViewModel()
        {
            // The framework is read from the context on each call, so the selector gets the value
            // current at that time.
            var targetFramework = this.WizardContext.GetTargetFramework();
            return new WFProjectSelectorViewModel(targetFramework);
        }

        #endregion
    }
}
