/*
 * Shows the root folder's subfolders in a tree view and lets the user pick a scenario from a list
 * view. A list selection stores the chosen scenario and raises SelectedScenarioChanged, and a
 * double-click raises ProceedRequested. SelectScenario only records a requested scenario, and it
 * takes effect when the control loads. On load the control selects that scenario's folder in the
 * tree and its name in the list, or else the first folder and the first list item.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;
using System.Linq;

namespace Telerik.VSX.WizardEngine.UI
{
    public partial class ScenarioSelectorPageUI2 : ThemedUserControl, IScenarioSelectorPageUI, IEventRaiser
    {
        /// <summary>
        /// Private key objects into Events, so each event keeps its handlers under its own key.
        /// </summary>
        private readonly object selectedScenarioChangedEvent = new object();
        private readonly object proceedRequestedEvent = new object();
        private SelectedScenario initialScenario;

        public ScenarioSelectorPageUI2()
        {
            InitializeComponent();

            // Must exist before any handler is attached, since both event accessors go through it.
            this.Events = new EventHandlerList();
        }

        public event EventHandler SelectedScenarioChanged
        {
            add { this.Events.AddHandler(this.selectedScenarioChangedEvent, value); }
            remove { this.Events.RemoveHandler(this.selectedScenarioChangedEvent, value); }
        }

        public event EventHandler ProceedRequested
        {
            add { this.Events.AddHandler(this.proceedRequestedEvent, value); }
            remove { this.Events.RemoveHandler(this.proceedRequestedEvent, value); }
        }

        public IScenarioDef SelectedScenario { get; private set; }

        public EventHandlerList Events { get; private set; }

        public object AsRealUIObject
        {
            get { return this; }
        }

        public void PopulateScenarios(IScenarioFolder root)
        {
            this.radTreeView1.ItemsSource = root.SubFolders;
        }

        public void SelectScenario(SelectedScenario selectedScenario)
        {
            // Kept until UserControl_Loaded, when the tree and list have items to select.
            this.initialScenario = selectedScenario;
        }

        private void ListViewMain_ItemSelectionChanged(object sender, EventArgs e)
        {
            var selectedScenario = this.listViewMain.SelectedItem as IScenarioDef;
            UpdateSelection(selectedScenario);
        }

        private void UpdateSelection(IScenarioDef scenarioDef)
        {
            this.SelectedScenario = scenarioDef;

            EventHelper.RaiseEvent(this, this.selectedScenarioChangedEvent);
        }

        private void ListViewMain_MouseDoubleClick(object sender, EventArgs e)
        {
            EventHelper.RaiseEvent(this, this.proceedRequestedEvent);
        }

        private void RadTreeView1_Selected(object sender, EventArgs e)
        {
            MoveSelectedItemToFirst();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SelectInitialScenario();
        }

        private void SelectInitialScenario()
        {
            // With no requested scenario, the first folder and its first list item become the
            // defaults.
            if (this.initialScenario == null)
            {
                if (this.radTreeView1.Items.Count > 0)
                {
                    this.radTreeView1.SelectedItem = this.radTreeView1.Items[0];
                }

                MoveSelectedItemToFirst();
                return;
            }

            // A single root folder is selected directly, without resolving the requested path.
            if (this.radTreeView1.Items.Count == 1)
            {
                this.radTreeView1.SelectedItem = this.radTreeView1.Items[0];
            }
            else
            {
                RadTreeViewItem folderItem = this.radTreeView1.GetItemByPath(initialScenario.ScenarioPath);
                folderItem.IsSelected = true;
            }

            // A null scenario name selects only the folder and leaves the list selection as it is.
            if (this.initialScenario.ScenarioName == null)
            {
                return;
            }

            // Single throws if the selected folder has no scenario with that name, or more than
            // one.
            IScenarioDef scenario = (this.radTreeView1.SelectedItem as IScenarioFolder).Scenarios.Single(x => x.Name == this.initialScenario.ScenarioName);

            // Setting this property will call ListViewMain_ItemSelectionChanged, so we need the scenario beforehand
            this.listViewMain.SelectedItem = scenario;
        }

        private void MoveSelectedItemToFirst()
        {
            // An empty list leaves the selection untouched.
            if (this.listViewMain.Items.Count > 0)
            {
                this.listViewMain.SelectedIndex = 0;
            }
        }
    }
}
