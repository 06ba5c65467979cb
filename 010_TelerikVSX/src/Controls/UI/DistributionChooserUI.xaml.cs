/*
 * Code-behind for a version combo box whose items may include CommandViewModel entries that act as
 * buttons rather than selectable values. Picking a command restores the previous selection and
 * runs the command. The keyboard and mouse wheel handlers stop navigation that would land on a
 * leading command or on a command that is the only item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.VSX.ViewModels;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Controls.UI
{
    public partial class DistributionChooserUI : ScenarioWizardControl
    {
        /// <summary>
        /// Last non-command selection, restored when a command is picked; it stays null until a
        /// regular item has been selected.
        /// </summary>
        private object lastSelectedItem;

        public DistributionChooserUI()
        {
            InitializeComponent();
            this.DistributionChooserHeader = "VERSION";
        }

        public string DistributionChooserHeader { get; set; }
        public DataTemplateSelector Selector { get; set; }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                var selectedItem = comboBox.SelectedItem as CommandViewModel;
                if (selectedItem != null)
                {
                    (comboBox.SelectedItem) = this.lastSelectedItem;

                    selectedItem.Command.Execute(null);
                }
                else
                {
                    this.lastSelectedItem = comboBox.SelectedItem;
                }
            }
        }

        private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // Only a closed drop-down is intercepted, so navigation inside the open list is
                // left alone.
                if (!comboBox.IsDropDownOpen)
                {
                    // Enter opens the closed drop-down instead of passing the key on.
                    if (e.Key == Key.Return) // SHOW UP DROP DOWN
                    {
                        comboBox.IsDropDownOpen = true;
                        e.Handled = true;
                    }
                    else if ((e.Key == Key.Up || e.Key == Key.Left) && this.ShouldBlockUpNavigation(comboBox))
                    {
                        e.Handled = true;
                    }
                    else if ((e.Key == Key.Down || e.Key == Key.Right) && this.ShouldBlockDownNavigation(comboBox))
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private void ComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // A positive Delta means scrolling up and a negative Delta means scrolling down,
                // matching the Up and Down key checks.
                if (e.Delta > 0 && this.ShouldBlockUpNavigation(comboBox))
                {
                    e.Handled = true;
                }
                else if (e.Delta < 0 && this.ShouldBlockDownNavigation(comboBox))
                {
                    e.Handled = true;
                }
            }
        }

        private bool ShouldBlockUpNavigation(ComboBox comboBox)
        {
            // Blocks stepping up when the selection sits at index 1 just under a command at index
            // 0, for example items [command, 1.0, 2.0] with 1.0 selected.
            return (comboBox.Items.Count > 1 && comboBox.SelectedIndex == 1 && comboBox.Items[0] is CommandViewModel) || this.OnlyCommandExists(comboBox);
        }

        private bool ShouldBlockDownNavigation(ComboBox comboBox)
        {
            // Down is blocked only when a command is the sole item; reaching a command placed
            // further down is not prevented here.
            return this.OnlyCommandExists(comboBox);
        }

        private bool OnlyCommandExists(ComboBox comboBox)
        {
            return comboBox.Items.Count == 1 && comboBox.Items[0] is CommandViewModel;
        }
    }
}
