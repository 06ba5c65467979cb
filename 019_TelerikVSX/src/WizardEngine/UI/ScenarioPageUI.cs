/*
 * A themed scenario page that returns itself as the real UI object and shows or hides itself
 * through the Visible flag.
 */
using Telerik.VSX.WizardEngine.Controls.UI;
using System.Windows.Controls;
using Telerik.WizardFramework.UI;
using System.Windows;

namespace Telerik.VSX.WizardEngine.UI
{
	public partial class ScenarioPageUI : ThemedUserControl, IScenarioPageUI
	{
		public ScenarioPageUI()
		{
			this.InitializeComponent();
		}

		public virtual object AsRealUIObject { get { return this; } }

		/// <summary>
		/// Hiding uses Collapsed rather than Hidden, so a hidden page gives up its layout space.
		/// </summary>
		public bool Visible { get { return this.Visibility == Visibility.Visible; } set { this.Visibility = value ? Visibility.Visible : Visibility.Collapsed; } }

		protected ItemsControl DataInputContainer { get { return this.panelInfo; } }

		public void SetTitle(string title)
		{
		}
	}

}
