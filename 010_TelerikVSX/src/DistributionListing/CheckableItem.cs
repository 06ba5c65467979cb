/*
 * Pairs a value with a display title and a check state so it can be bound in a UI. Changes to
 * Title or IsChecked raise PropertyChanged. A change to IsChecked also invokes the callback
 * supplied at construction, passing this item.
 */
using System;
using System.ComponentModel;

namespace Telerik.VSX.DistributionListing
{
    public class CheckableItem<T> : INotifyPropertyChanged
    {
        public CheckableItem(T item, string title, Action<CheckableItem<T>> callback, bool isChecked)
        {
            this.Item = item;
            this.Title = title;
            this.callback = callback;
            // IsChecked is set after the callback is stored. Passing true therefore invokes the
            // callback during construction; passing false leaves the default state and fires
            // nothing.
            this.IsChecked = isChecked;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private Action<CheckableItem<T>> callback;
        private bool isChecked;
        private string title;

        public T Item
        {
            get;
            private set;
        }

        public string Title
        {
            get
            {
                return title;
            }
            private set
            {
                if (this.title != value)
                {
                    this.title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Writing the current value returns early, so neither the notification nor the
                // callback runs.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    RaisePropertyChanged("IsChecked");
                    // The callback runs after listeners are notified and receives this item, so
                    // one shared handler can tell which item changed.
                    ExecuteCallback();
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void ExecuteCallback()
        {
            if (this.callback != null)
            {
                this.callback(this);
            }
        }
    }
}
