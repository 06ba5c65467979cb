/*
 * A WPF check-box list item that pairs a label with an arbitrary value. It can be locked in the
 * checked state and can show a warning icon with a tooltip. Clicks on its inner check box are
 * raised again as this control's own Click event, with the control as sender.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.VSX.Controls
{
    internal partial class RadListBoxCheckItem : UserControl
    {
        public RadListBoxCheckItem()
        {
            InitializeComponent();
            // The warning icon starts hidden, and only a non-empty SetWarning call shows it.
            this.warningPicture.Visibility = System.Windows.Visibility.Collapsed;
            this.checkBox.Click += new RoutedEventHandler(Checkbox_Click);
        }

        public RadListBoxCheckItem(string text, object value)
            : this()
        {
            this.TextBlock.Text = text;
            this.Value = value;
        }

        public event RoutedEventHandler Click;

        public bool Checked
        {
            get
            {
                // An indeterminate (null) check state reads as unchecked.
                return this.checkBox.IsChecked.HasValue ? this.checkBox.IsChecked.Value : false;
            }

            set
            {
                this.checkBox.IsChecked = value;
            }
        }

        public object Value
        {
            get;
            private set;
        }

        public void SetAlwaysChecked()
        {
            // Disabling the check box before checking it means the user can no longer clear the
            // tick.
            this.checkBox.IsEnabled = false;
            this.checkBox.IsChecked = true;
        }

        public void SetWarning(string warning)
        {
            this.ToolTipText.Text = warning;
            // A null or empty warning still overwrites the tooltip text, but it never hides an
            // icon that is already shown.
            if (!string.IsNullOrEmpty(warning))
            {
                this.warningPicture.Visibility = System.Windows.Visibility.Visible;
                ToolTipService.SetIsEnabled(this.checkBox, true);
            }
        }

        private void Checkbox_Click(object sender, RoutedEventArgs args)
        {
            if (this.Click != null)
            {
                // The sender is this control rather than the inner check box, so handlers can cast
                // it and read Value.
                this.Click(this, args);
            }
        }
    }
}
