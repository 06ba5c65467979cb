/*
 * Lets the user pick one scenario from a folder tree and a scenario list, reporting the choice
 * through SelectedScenarioChanged and a double-click through ProceedRequested. Handlers sit in an
 * EventHandlerList keyed by private objects, and EventHelper raises them using the same key.
 * SelectScenario only stores the wanted scenario, and the Loaded handler applies it, so
 * PopulateScenarios and SelectScenario must both be called before the control loads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.WizardEngine.UI
{
    public partial class ScenarioSelectorPageUI : ThemedUserControl, IScenarioSelectorPageUI, IEventRaiser
    {
        #region Events

        /// <summary>
        /// Each event's handler chain in Events is found by this key object, so add, remove and
        /// raise must all use the same instance.
        /// </summary>
        private Object selectedScenarioChangedEvent = new object();

        public event EventHandler SelectedScenarioChanged
        {
            add { Events.AddHandler(this.selectedScenarioChangedEvent, value); }
            remove { Events.RemoveHandler(this.selectedScenarioChangedEvent, value); }
        }

        private object proceedRequestedEvent = new object();

        public event EventHandler ProceedRequested
        {
            add { Events.AddHandler(this.proceedRequestedEvent, value); }
            remove { Events.RemoveHandler(this.proceedRequestedEvent, value); }
        }
        #endregion

        public IScenarioDef SelectedScenario { get; private set; }

        public System.ComponentModel.EventHandlerList Events { get; private set; }

        private SelectedScenario initialScenario;

        public ScenarioSelectorPageUI()
        {
            InitializeComponent();
            Events = new System.ComponentModel.EventHandlerList();
        }

        public object AsRealUIObject
        {
            get { return this; }
        }

        public void PopulateScenarios(IScenarioFolder root)
        {
            // The root folder gets no node of its own: its subfolders are bound directly as the
            // tree's top-level items.
            radTreeView1.ItemsSource = root.SubFolders;
        }

        public void SelectScenario(SelectedScenario selectedScenario)
        {
            this.initialScenario = selectedScenario;
        }

        #region Events

        private void ListViewMain_ItemSelectionChanged(object sender, EventArgs e)
        {
            // Any selection that is not an IScenarioDef, including no selection, becomes null and
            // is still reported as a change.
            IScenarioDef s = listViewMain.SelectedItem as IScenarioDef;
            UpdateSelection(s);  
        }
     

        private void UpdateSelection(IScenarioDef scenarioDef)
        {
            SelectedScenario = scenarioDef;
            EventHelper.RaiseEvent(this, this.selectedScenarioChangedEvent);
        }

        private void ListViewMain_MouseDoubleClick(object sender, EventArgs e)
        { 
            EventHelper.RaiseEvent(this, this.proceedRequestedEvent);
        }
        #endregion

        private void RadTreeView1_Selected(object sender, EventArgs e)
        {
            MoveSelectedItemToFirst();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SelectInitialScenario();
        }

        /// <summary>
        /// With no stored scenario, the first folder and then the first list entry are selected.
        /// With a stored scenario, a tree with exactly one top-level item selects that item
        /// whatever the path says; otherwise the folder is found by ScenarioPath. A null
        /// ScenarioName stops after the folder. Otherwise Single needs exactly one scenario with
        /// that name in the selected folder, and throws on none or several.
        /// </summary>
        private void SelectInitialScenario()
        {
            if (this.initialScenario == null)
            {
                if (radTreeView1.Items.Count > 0)
                {
                    radTreeView1.SelectedItem = radTreeView1.Items[0];
                }
                MoveSelectedItemToFirst();
            }
            else
            {
                if (radTreeView1.Items.Count == 1)
                {
                    radTreeView1.SelectedItem = radTreeView1.Items[0];
                }
                else
                {
                    var item = this.radTreeView1.GetItemByPath(this.initialScenario.ScenarioPath);
                    item.IsSelected = true;
                }

                if (this.initialScenario.ScenarioName == null)
                {
                    return;
                }

                IScenarioDef selectedScenario = ((this.radTreeView1.SelectedItem as IScenarioFolder).Scenarios).Single(x => x.Name == this.initialScenario.ScenarioName);

                listViewMain.SelectedItem = selectedScenario;
            }
        }

        /// <summary>
        /// On an empty list this does nothing, so a folder without scenarios leaves the list
        /// unselected.
        /// </summary>
        private void MoveSelectedItemToFirst()
        {
            if (listViewMain.Items.Count > 0)
            {
                listViewMain.SelectedIndex = 0;
            }
        }
    }
}
