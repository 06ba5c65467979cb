/*
 * Keeps the language chosen for a new project for binding. PropertyChanged fires, named Language,
 * only when the new value differs, so repeated sets of one value notify once.
 */
using System.ComponentModel;

namespace Telerik.VSX.WizardEngine.Controls.Models
{
    /// <summary>
    /// The programming language chosen for a new project.
    /// </summary>
    public class LanguageSelectorViewModel : INotifyPropertyChanged
    {
        private string language;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Language
        {
            get
            {
                return this.language;
            }
            set
            {
                if (this.language == value)
                {
                    return;
                }

                this.language = value;
                // The handler is copied to a local so an unsubscribe between check and call cannot
                // leave a null delegate invoked.
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Language"));
                }
            }
        }
    }
}
