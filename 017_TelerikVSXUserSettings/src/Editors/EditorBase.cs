using System.ComponentModel;
using System.Windows.Controls;

namespace Telerik.VSX.UserSettings.Editors
{
    /// <summary>
    /// Base of the setting editors: a control that shows one setting and hands back its edited
    /// value. IsValid raises PropertyChanged, so the dialog can follow it.
    /// </summary>
    public abstract class EditorBase : UserControl, IEditor
    {
        private bool isValid = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object UI { get; }

        public abstract object Value { get; }

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }

            protected set
            {
                if (this.isValid != value)
                {
                    this.isValid = value;
                    this.OnPropertyChanged("IsValid");
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
