/*
 * Code-behind for a themes wizard step that runs the view model's update-themes command whenever
 * the themes selection changes. The view model is read from DataContext on first use and then
 * cached.
 */
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.WinControls.VSX.Wizards.UI
{
    public partial class ConfigureThemesWizardUI : ScenarioWizardControl
    {
        ConfigureThemesWizardViewModel viewModel;
        
        private ConfigureThemesWizardViewModel ViewModel
        {
            get
            {
				// Once cached, later DataContext changes are not picked up.
				if (this.viewModel == null)
				{
					InitializeViewModel();
				}

                return this.viewModel;
            }
        }

        public ConfigureThemesWizardUI()
        {
            InitializeComponent();
        }

        void ThemesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.UpdateThemesCommand.Execute(null);
        }

		private void InitializeViewModel()
		{
			this.viewModel = this.DataContext as ConfigureThemesWizardViewModel;

			if (this.viewModel == null)
			{
				// A missing or wrong DataContext surfaces as this exception on the first selection
				// change.
				throw new ArgumentException("Invalid DataContext type. DataContext must be ConfigureThemesWizardViewModel or derive from it.");
			}
		}

    }
}
