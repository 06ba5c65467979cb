/*
 * Base class that notifies bound views of property changes by raising PropertyChanged with a given
 * property name.
 */
using System;
using System.ComponentModel;

namespace Telerik.WizardFramework.ScenarioDriven
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            // A null or empty name throws, so callers must pass a real property name.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException(propertyName);
            }
            // With no subscribers, the call does nothing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
