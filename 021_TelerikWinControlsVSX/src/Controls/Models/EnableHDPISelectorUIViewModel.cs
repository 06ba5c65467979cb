/*
 * Holds the state of a wizard option for enabling HDPI: whether it is chosen, whether it can be
 * changed, and a message text that has a built-in default. The two flags raise change
 * notifications only when the value really changes.
 */
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.WinControls.VSX.Controls.Models
{
    public class EnableHDPISelectorUIViewModel : ViewModelBase
    {
        #region Fields

        private bool enabled;
        private bool shouldEnableHDPI;
        private string disabledMessage;

        #endregion

        #region Properties

        public bool ShouldEnableHDPI
        {
            get
            {
                return this.shouldEnableHDPI;
            }
            set
            {
                // Equal values are skipped, so a binding that writes back the value it already
                // shows raises no extra PropertyChanged event.
                if (this.shouldEnableHDPI != value)
                {
                    this.shouldEnableHDPI = value;
                    RaisePropertyChanged("ShouldEnableHDPI");
                }
            }
        }

        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                if (this.enabled != value)
                {
                    this.enabled = value;
                    RaisePropertyChanged("Enabled");
                }
            }
        }

        public string DisabledMessage
        {
            get
            {
                // A null or empty value falls back to the default text. Setting the message to ""
                // therefore restores the default on the next read instead of showing an empty
                // message.
                if (string.IsNullOrEmpty(this.disabledMessage))
                {
                    this.disabledMessage = "Minimum supported version: 2019.1";
                }

                return this.disabledMessage;
            }
            set
            {
                // The setter raises no change notification, so bound views do not refresh when
                // this property is set.
                this.disabledMessage = value;
            }
        }
        #endregion
    }
}
