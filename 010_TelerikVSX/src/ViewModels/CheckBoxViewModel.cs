/*
 * Exposes a labelled checkbox for data binding, where a state object, read once at construction,
 * decides whether IsChecked may change.
 */
namespace Telerik.VSX.ViewModels
{
	using Telerik.VSX.Models;
	using Telerik.WizardFramework.ScenarioDriven;

	public class CheckBoxViewModel : ViewModelBase
	{
        private bool isChecked;

        public CheckBoxViewModel(string content)
            : this(content, new EnabledCheckBoxState())
        {
        }

        public CheckBoxViewModel(string content, ICheckBoxState stateRetriever)
        {
            this.Content = content;
            // Read once; IsEnabled has a private setter and is not refreshed later.
            this.IsEnabled = stateRetriever.IsEnabled();
            this.DisabledText = stateRetriever.GetDisabledText();
        }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                // Writes to a disabled box are dropped, and setting the same value raises no
                // change event.
                if (this.isChecked != value && this.IsEnabled)
                {
                    this.isChecked = value;

                    this.RaisePropertyChanged("IsChecked");
                }
            }
        }

        public string Content { get; private set; }

        public bool IsEnabled { get; private set; }

        public string DisabledText { get; private set; }
	}
}
