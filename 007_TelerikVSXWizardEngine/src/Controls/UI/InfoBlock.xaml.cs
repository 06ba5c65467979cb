namespace Telerik.VSX.WizardEngine.Controls.UI
{
    /// <summary>
    /// Interaction logic for InfoBlock.xaml
    /// </summary>
    public partial class InfoBlock : ScenarioWizardControl
    {
        public InfoBlock()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain CLR property, so it raises no change notification and cannot be a binding target.
        /// </summary>
        public string Text { get; set; }
    }
}
