using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Controls.UI
{
    /// <summary>
    /// Provides functionality for the distribution configurator control.
    /// </summary>
    public partial class DistributionConfiguratorUI : ScenarioWizardControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionConfiguratorUI"/> class.
        /// </summary>
        public DistributionConfiguratorUI()
        {
            this.InitializeComponent();
            // Defaults set after InitializeComponent, so they apply unless changed later by the
            // caller.
            this.MaxHeight = 450;
            this.MaxSearchPanelHeight = 90;
        }

        /// <summary>
        /// Gets or sets the maximum height of the UI.
        /// </summary>
        public double MaxHeight { get; set; }
        /// <summary>
        /// Gets or sets the maximum height of the search panel.
        /// </summary>
        public double MaxSearchPanelHeight { get; set; }

        /// <summary>
        /// Selector for the templates used to show assemblies.
        /// </summary>
        public DataTemplateSelector AssemblySelector { get; set; }
    }
}
