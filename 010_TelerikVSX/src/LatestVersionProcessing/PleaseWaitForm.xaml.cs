/*
 * A WPF wait window shown modally. Shown maps to Loaded, and InvokeClose closes the window through
 * its dispatcher.
 */
using System;
using System.Windows;

namespace Telerik.VSX.LatestVersionProcessing {
    /// <summary>
    /// Interaction logic for PleaseWaitForm.xaml
    /// </summary>
    internal partial class PleaseWaitForm : Window, IClosableForm {
        public PleaseWaitForm() {
            InitializeComponent();
        }

        #region Interface
        public event RoutedEventHandler Shown {
            add {
                Loaded += value;
            }
            remove {
                Loaded -= value;
            }
        }

        public void InvokeClose() {
            // Dispatcher.Invoke runs Close on the window's UI thread and blocks the caller until
            // it is done.
            this.Dispatcher.Invoke(this.Close);
        }

        public void ShowModal() {
            ShowDialog();
        }
        #endregion
    }
}
