/*
 * Code-behind for a wizard warning page; the constructor calls InitializeComponent to create the
 * XAML-defined content and holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
	/// <summary>
	/// Interaction logic for NetCoreConvertWizardWarningUI.xaml
	/// </summary>
	public partial class NetCoreConvertWizardWarningUI : ScenarioWizardControl
	{
		public NetCoreConvertWizardWarningUI()
		{
			this.InitializeComponent();
		}
	}
}
