// Stand-in for RadCheckedListBox, ListViewDataItem and ListViewDataItemCollection of the vendor's
// WinForms controls assembly (Telerik.WinControls.UI): a standard ListView with check boxes that holds
// data items, shows those that pass its filters, and reports each item whose check changes.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An item of a checked list: a value, the text shown for it (the value's text) and its check
    /// state.
    /// </summary>
    public class ListViewDataItem
    {
        private ToggleState checkState;

        public ListViewDataItem(object value)
        {
            this.Value = value;
        }

        public object Value { get; private set; }

        public string Text
        {
            get { return this.Value == null ? string.Empty : this.Value.ToString(); }
        }

        internal bool Checked
        {
            get { return this.checkState == ToggleState.On; }
            set { this.CheckState = value ? ToggleState.On : ToggleState.Off; }
        }

        /// <summary>
        /// Setting a new state on an item of a list makes the list show it and raise
        /// ItemCheckedChanged.
        /// </summary>
        public ToggleState CheckState
        {
            get
            {
                return this.checkState;
            }
            set
            {
                if (this.checkState == value)
                {
                    return;
                }

                this.checkState = value;
                this.Owner?.OnItemCheckStateChanged(this);
            }
        }

        internal RadCheckedListBox Owner { get; set; }

        public override string ToString()
        {
            return this.Text;
        }
    }

    public class ListViewDataItemCollection : Collection<ListViewDataItem>
    {
        private readonly RadCheckedListBox owner;

        internal ListViewDataItemCollection(RadCheckedListBox owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ListViewDataItem item)
        {
            item.Owner = this.owner;
            base.InsertItem(index, item);
            this.owner.OnItemsChanged();
        }

        protected override void SetItem(int index, ListViewDataItem item)
        {
            this[index].Owner = null;
            item.Owner = this.owner;
            base.SetItem(index, item);
            this.owner.OnItemsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            this.owner.OnItemsChanged();
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Owner = null;
            }

            base.ClearItems();
            this.owner.OnItemsChanged();
        }
    }

    /// <summary>
    /// In this stub the control is a UserControl hosting a standard WinForms ListView with check
    /// boxes, whereas the library's RadCheckedListBox is a RadListView that draws its items as its
    /// own elements. Here only the back colour, fore colour and font of a visual item reach its row
    /// on screen, so other element properties set in VisualItemFormatting have no visible effect.
    /// </summary>
    public class RadCheckedListBox : UserControl
    {
        private readonly ListView listView;
        private readonly Dictionary<ListViewDataItem, BaseListViewVisualItem> visualItems = new Dictionary<ListViewDataItem, BaseListViewVisualItem>();
        private int updateCount;
        private bool showingItems;

        public RadCheckedListBox()
        {
            this.listView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                HeaderStyle = ColumnHeaderStyle.None,
                CheckBoxes = true,
                FullRowSelect = true,
                MultiSelect = false,
                HideSelection = false,
                BorderStyle = BorderStyle.None,
            };
            this.listView.Columns.Add(string.Empty);
            this.listView.ItemChecked += this.ListView_ItemChecked;
            this.listView.SelectedIndexChanged += (sender, e) => this.FormatShownItems();
            this.listView.MouseMove += (sender, e) => this.OnMouseMove(e);
            this.listView.Resize += (sender, e) => this.FitColumn();
            this.Controls.Add(this.listView);

            this.Items = new ListViewDataItemCollection(this);
            this.FilterDescriptors = new FilterDescriptorCollection();
            this.FilterDescriptors.CollectionChanged += (sender, e) => this.ShowItems();
            this.ElementTree = new ComponentThemableElementTree(this.GetVisualItemAt);
        }

        public event ListViewItemEventHandler ItemCheckedChanged;

        public event ListViewVisualItemEventHandler VisualItemFormatting;

        public ListViewDataItemCollection Items { get; private set; }

        public FilterDescriptorCollection FilterDescriptors { get; private set; }

        public ComponentThemableElementTree ElementTree { get; private set; }

        /// <summary>The checked items, shown or filtered out.</summary>
        public IList<ListViewDataItem> CheckedItems
        {
            get { return this.Items.Where(i => i.CheckState == ToggleState.On).ToList(); }
        }

        public ListViewDataItem SelectedItem
        {
            get
            {
                return this.listView.SelectedItems.Count == 0 ? null : (ListViewDataItem)this.listView.SelectedItems[0].Tag;
            }
        }

        /// <summary>Holds back showing the items until EndUpdate.</summary>
        public void BeginUpdate()
        {
            this.updateCount++;
        }

        public void EndUpdate()
        {
            if (this.updateCount > 0 && --this.updateCount == 0)
            {
                this.ShowItems();
            }
        }

        public void CheckAllItems()
        {
            this.SetAllItems(ToggleState.On);
        }

        public void UncheckAllItems()
        {
            this.SetAllItems(ToggleState.Off);
        }

        internal void OnItemsChanged()
        {
            this.ShowItems();
        }

        internal void OnItemCheckStateChanged(ListViewDataItem item)
        {
            BaseListViewVisualItem visualItem;
            if (this.visualItems.TryGetValue(item, out visualItem) && visualItem.Row != null && visualItem.Row.Checked != item.Checked)
            {
                this.showingItems = true;
                visualItem.Row.Checked = item.Checked;
                this.showingItems = false;
            }

            this.ItemCheckedChanged?.Invoke(this, new ListViewItemEventArgs(item));
        }

        private void SetAllItems(ToggleState state)
        {
            foreach (var item in this.Items.ToList())
            {
                item.CheckState = state;
            }
        }

        private bool PassesFilters(ListViewDataItem item)
        {
            return this.FilterDescriptors.All(f => f.IsMatch(item));
        }

        /// <summary>
        /// Rebuilds the list view's rows from the items that pass the filters.
        /// </summary>
        private void ShowItems()
        {
            if (this.updateCount > 0)
            {
                return;
            }

            this.showingItems = true;
            this.listView.BeginUpdate();
            try
            {
                foreach (var visualItem in this.visualItems.Values)
                {
                    visualItem.Row = null;
                }

                this.listView.Items.Clear();
                foreach (var item in this.Items.Where(this.PassesFilters))
                {
                    BaseListViewVisualItem visualItem;
                    if (!this.visualItems.TryGetValue(item, out visualItem))
                    {
                        visualItem = new BaseListViewVisualItem(item) { Apply = this.ApplyVisualItem };
                        this.visualItems.Add(item, visualItem);
                    }

                    var row = new ListViewItem(item.Text) { Checked = item.Checked, Tag = item };
                    visualItem.Row = row;
                    this.listView.Items.Add(row);
                }

                foreach (var gone in this.visualItems.Keys.Where(k => k.Owner != this).ToList())
                {
                    this.visualItems.Remove(gone);
                }

                this.FitColumn();
            }
            finally
            {
                this.listView.EndUpdate();
                this.showingItems = false;
            }

            this.FormatShownItems();
        }

        /// <summary>
        /// This stub raises VisualItemFormatting for every shown row, but only after the rows are
        /// rebuilt and when the selection changes. The library's control raises it whenever a
        /// visual item is refreshed, such as while scrolling, so a handler here is called fewer
        /// times.
        /// </summary>
        private void FormatShownItems()
        {
            foreach (ListViewItem row in this.listView.Items)
            {
                var visualItem = this.visualItems[(ListViewDataItem)row.Tag];
                this.VisualItemFormatting?.Invoke(this, new ListViewVisualItemEventArgs(visualItem));
                this.ApplyVisualItem(visualItem);
            }
        }

        private void ApplyVisualItem(BaseListViewVisualItem visualItem)
        {
            var row = visualItem.Row;
            if (row == null)
            {
                return;
            }

            row.BackColor = visualItem.BackColor.IsEmpty ? this.listView.BackColor : visualItem.BackColor;
            row.ForeColor = visualItem.ForeColor.IsEmpty ? this.listView.ForeColor : visualItem.ForeColor;
            row.Font = visualItem.Font ?? this.listView.Font;
        }

        private RadElement GetVisualItemAt(Point point)
        {
            var row = this.listView.GetItemAt(point.X, point.Y);
            return row == null ? null : this.visualItems[(ListViewDataItem)row.Tag];
        }

        private void ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (this.showingItems)
            {
                return;
            }

            ((ListViewDataItem)e.Item.Tag).Checked = e.Item.Checked;
        }

        private void FitColumn()
        {
            if (this.listView.Columns.Count > 0)
            {
                this.listView.Columns[0].Width = System.Math.Max(50, this.listView.ClientSize.Width - 2 * SystemInformation.VerticalScrollBarWidth);
            }
        }
    }
}
