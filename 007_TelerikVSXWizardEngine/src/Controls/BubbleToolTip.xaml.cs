/*
 * Shows a message in the tool tip and hides the control again after three seconds. While the
 * control is visible, Show returns at once, so the current message stays and no second timer
 * starts.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.WizardEngine.Controls
{
    /// <summary>
    /// Interaction logic for BubbleToolTip.xaml
    /// </summary>
    public partial class BubbleToolTip : ThemedUserControl
    {
        public BubbleToolTip()
        {
            InitializeComponent();
        }

        public void Show(string message)
        {
            if (this.Visibility == Visibility.Visible)
            {
                return;
            }

            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 3);
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // Hidden keeps the control's layout space reserved, and the timer stops itself so
                // it fires only once.
                this.Visibility = Visibility.Hidden;
            };
            this.toolTip.Text = message;
            this.Visibility = Visibility.Visible;
            timer.Start();
        }
    }
}
