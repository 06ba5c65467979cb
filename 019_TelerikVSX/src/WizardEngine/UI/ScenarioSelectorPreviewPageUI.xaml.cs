/*
 * Lets the user choose a scenario from a folder tree and a list box, showing the chosen scenario's
 * description and preview image. If the root has several subfolders, PopulateScenarios builds the
 * tree nodes by hand, tagging each with its folder. If it has one, the tree is hidden and that
 * folder's scenarios are listed directly. Selecting a tree node rebuilds the list from
 * ScenarioItem wrappers; selecting a list item sets SelectedScenario, refreshes the title and
 * preview, and raises SelectedScenarioChanged, while a double-click raises ProceedRequested.
 * SelectScenario stores the scenario to restore and the Loaded handler applies it, so both calls
 * must come before the control loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;
using RadTreeViewItem = Telerik.Windows.Controls.RadTreeViewItem;

namespace Telerik.VSX.WizardEngine.UI
{
    public partial class ScenarioSelectorPreviewPageUI : ThemedUserControl, IScenarioSelectorPageUI, IEventRaiser
    {
        #region Events

        private Object selectedScenarioChangedEvent = new Object();

        public event EventHandler SelectedScenarioChanged
        {
            add { Events.AddHandler(this.selectedScenarioChangedEvent, value); }
            remove { Events.RemoveHandler(this.selectedScenarioChangedEvent, value); }
        }
        private Object proceedRequestedEvent = new Object();

        public event EventHandler ProceedRequested
        {
            add { Events.AddHandler(this.proceedRequestedEvent, value); }
            remove { Events.RemoveHandler(this.proceedRequestedEvent, value); }
        }
        #endregion

        public IScenarioDef SelectedScenario { get; private set; }

        /// <summary>
        /// Returns the same lazily created list as the public property, so the interface and the
        /// class share one set of handlers.
        /// </summary>
        System.ComponentModel.EventHandlerList IEventRaiser.Events
        {
            get { return this.Events; }
        }

        /// <summary>
        /// Created on first access, so every caller gets the same list no matter which one asks
        /// first.
        /// </summary>
        public System.ComponentModel.EventHandlerList Events
        {
            get
            {
                if (events == null)
                {
                    events = new System.ComponentModel.EventHandlerList();
                }
                return events;
            }
        }

        private System.ComponentModel.EventHandlerList events;
        private SelectedScenario initialScenario;
        /// <summary>
        /// Incremented once for each folder node PopulateTreeView adds, at every recursion level
        /// and across calls.
        /// </summary>
        private int populatedScenarioFolderCount = 0;

        public ScenarioSelectorPreviewPageUI()
        {
            InitializeComponent();
            // Drops any items present after InitializeComponent, so the tree holds only nodes
            // added by PopulateTreeView.
            this.radTreeView1.Items.Clear();
        }

        public object AsRealUIObject
        {
            get { return this; }
        }

        public void PopulateScenarios(IScenarioFolder root)
        {
            // Two or more subfolders show the tree beside a list 186 wide. Exactly one subfolder
            // hides the tree, widens the list to 343 and fills it with that folder's scenarios.
            // Zero subfolders changes nothing.
            if (root.SubFolders.Count > 1)
            {
                this.radTreeView1.Visibility = Visibility.Visible;
                this.radListBoxMain.Width = 186;
                this.PopulateTreeView(root, this.radTreeView1.Items);
            }
            else if (root.SubFolders.Count == 1)
            {
                this.radTreeView1.Visibility = Visibility.Collapsed;
                this.radListBoxMain.Width = 343;
                this.PopulateListView(root.SubFolders[0]);
            }
        }
        
        public void SelectScenario(SelectedScenario selectedScenario)
        {
            this.initialScenario = selectedScenario;
        }

        #region Events
        private void RadTreeView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both casts depend on PopulateTreeView, which builds every node as a RadTreeViewItem
            // whose Tag is its IScenarioFolder.
            this.SelectTreeNode((IScenarioFolder)((RadTreeViewItem)this.radTreeView1.SelectedItem).Tag);
        }

        private void RadListBoxMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = this.radListBoxMain.SelectedItem as ScenarioItem;
            // No selection and an item without a scenario are treated the same: both clear the
            // current scenario.
            if (selectedItem == null || selectedItem.Tag == null)
            {
                this.UpdateSelection(null);
                return;
            }

            this.UpdateSelection(selectedItem);
        }

        private void RadListBoxMain_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EventHelper.RaiseEvent(this, this.proceedRequestedEvent);
        }
        #endregion

        private void SelectTreeNode(IScenarioFolder scenarioFolder)
        {
            this.PopulateListView(scenarioFolder);
        }

        /// <summary>
        /// A null item or Tag clears the title but leaves the last preview image as it was. A
        /// scenario must be a ScenarioDefinition to supply its preview path. The changed event is
        /// raised in both branches.
        /// </summary>
        private void UpdateSelection(ScenarioItem item)
        {
            this.SelectedScenario = item != null ? item.Tag : null;
            if (this.SelectedScenario != null)
            {
                this.lblTitle.Text = this.SelectedScenario.Description;

                string imagePath = ((ScenarioDefinition)this.SelectedScenario).FullPreviewImagePath;
                this.LoadPagePreview(imagePath);
            }
            else
            {
                this.lblTitle.Text = String.Empty;
            }

            EventHelper.RaiseEvent(this, this.selectedScenarioChangedEvent);
        }

        /// <summary>
        /// Works depth first: each subfolder becomes an expanded node, and its children are built
        /// into that node's Items. For a root with A, which contains A1, and B, the tree gets A
        /// with A1 under it, then B, and the count rises by 3.
        /// </summary>
        private void PopulateTreeView(IScenarioFolder scenarioFolder, ItemCollection radTreeNodeCollection)
        {
            foreach (IScenarioFolder subFolder in scenarioFolder.SubFolders)
            {
                this.populatedScenarioFolderCount++;
                RadTreeViewItem radTreeViewItem = new RadTreeViewItem();
                radTreeViewItem.Header = subFolder.Name;
                radTreeViewItem.IsExpanded = true;
                radTreeViewItem.Tag = subFolder;
                radTreeNodeCollection.Add(radTreeViewItem);
                this.PopulateTreeView(subFolder, radTreeViewItem.Items);
            }
        }

        private void PopulateListView(IScenarioFolder scenarioFolder)
        {
            // Clearing the selection first resets the title and SelectedScenario and reports the
            // change before the old items are removed.
            this.UpdateSelection(null);
            this.radListBoxMain.ItemsSource = null;

            var items = new List<ScenarioItem>();
            // Every scenario in the folder must be a ScenarioDefinition, because the foreach cast
            // throws on any other type.
            foreach (ScenarioDefinition scenario in scenarioFolder.Scenarios)
            {
                var item = new ScenarioItem()
                {
                    ToolTip = scenario.Description,
                    Name = scenario.Name,
                    Image = scenario.FullImagePath,
                    Tag = scenario,
                };

                items.Add(item);
            }

            this.radListBoxMain.ItemsSource = items;

            if (radListBoxMain.Items.Count > 0)
            {
                this.radListBoxMain.SelectedIndex = 0;
            }
        }

        private void LoadPagePreview(string fullPreviewImagePath)
        {
            // An ArgumentException or DirectoryNotFoundException is rethrown with a
            // preview-specific message, with the original kept as the inner exception; other
            // exceptions pass through unchanged.
            try
            {
                this.pictureBoxPagePreview.Source = new BitmapImage(new Uri(fullPreviewImagePath));
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException("Invalid page preview picture.", ex);
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                throw new System.IO.DirectoryNotFoundException("Page preview picture not found.", ex);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.SelectInitialScenario();
        }

        private void SelectInitialScenario()
        {
            // initialScenario is read directly, so SelectScenario must have stored a non-null
            // value before Loaded. When the tree is hidden, the list already holds the single
            // folder's scenarios, so only the name is matched.
            if (this.radTreeView1.Visibility != Visibility.Collapsed)
            {
                var item = this.radTreeView1.GetItemByPath(this.initialScenario.ScenarioPath);
                item.IsSelected = true;
            }

            if (this.initialScenario.ScenarioName == null)
            {
                return;
            }

            // FirstOrDefault takes the first ScenarioItem whose Name matches and yields null when
            // none does.
            var initialItem = this.radListBoxMain.Items.OfType<ScenarioItem>().FirstOrDefault(x => x.Name == this.initialScenario.ScenarioName);
            this.radListBoxMain.SelectedIndex = this.radListBoxMain.Items.IndexOf(initialItem);
        }

        /// <summary>
        /// Wraps one scenario for display in the list box. Tag carries the scenario itself, and
        /// Name is what the initial selection is matched against.
        /// </summary>
        private class ScenarioItem
        {
            public string Name { get; set; }
            public string ToolTip { get; set; }
            public IScenarioDef Tag { get; set; }
            public string Image { get; set; }
        }
    }
}
