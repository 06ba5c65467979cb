/*
 * Settings step view model whose only member is an HDPI scaling view model; it is created on first
 * read and the same instance is returned on every later read.
 */
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
    public class SettingsWizardViewModel : ViewModelBase, IWizardControlModel
    {
        /// <summary>
        /// Stays null until EnableHDPIScalingViewModel is first read.
        /// </summary>
        private Controls.Models.EnableHDPISelectorUIViewModel enableHDPIScalingViewModel;

        #region Public members
        public Controls.Models.EnableHDPISelectorUIViewModel EnableHDPIScalingViewModel
        {
            get
            {
                if (this.enableHDPIScalingViewModel == null)
                {
                    this.enableHDPIScalingViewModel = new Controls.Models.EnableHDPISelectorUIViewModel();
                }

                return this.enableHDPIScalingViewModel;
            }
        }
        #endregion
    }
}
