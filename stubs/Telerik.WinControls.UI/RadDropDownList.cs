// Stand-in for RadDropDownList, RadListDataItem and the drop-down's elements of the vendor's WinForms
// controls assembly (Telerik.WinControls.UI): a standard ComboBox that lists the items of its data
// source, draws each as its formatting event leaves it, and reports the chosen position.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An item of a drop-down list: the data source's element and the text shown for it.
    /// </summary>
    public class RadListDataItem
    {
        public RadListDataItem(object dataBoundItem)
        {
            this.DataBoundItem = dataBoundItem;
            // Text is always the element's ToString(), or empty for null. The vendor's list can
            // show a named member of each element through DisplayMember, but this stub has no such
            // member.
            this.Text = dataBoundItem == null ? string.Empty : dataBoundItem.ToString();
        }

        public object DataBoundItem { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return this.Text;
        }
    }

    /// <summary>The list part of a drop-down: its border and the element tree of its items.</summary>
    public class RadListElement : VisualElement
    {
        public Color BorderColor { get; set; }

        public int BorderWidth { get; set; }

        public ComponentThemableElementTree ElementTree { get; internal set; }
    }

    /// <summary>
    /// The drop-down part. Its mouse moves are not reported: the ComboBox draws its own drop-down.
    /// </summary>
    public class RadPopupElement
    {
        public event MouseEventHandler MouseMove;
    }

    public class RadDropDownListElement : VisualElement
    {
        private readonly ComboBox comboBox;

        internal RadDropDownListElement(ComboBox comboBox)
        {
            this.comboBox = comboBox;
            this.Popup = new RadPopupElement();
            this.ListElement = new RadListElement();
        }

        public int ItemHeight
        {
            get { return this.comboBox.ItemHeight; }
            set { this.comboBox.ItemHeight = value; }
        }

        public RadPopupElement Popup { get; private set; }

        public RadListElement ListElement { get; private set; }
    }

    public class RadDropDownList : UserControl
    {
        private readonly ComboBox comboBox;
        private readonly List<RadListDataItem> items = new List<RadListDataItem>();
        private readonly Dictionary<RadListDataItem, RadListVisualItem> visualItems = new Dictionary<RadListDataItem, RadListVisualItem>();
        private object dataSource;

        public RadDropDownList()
        {
            this.comboBox = new ComboBox
            {
                Dock = DockStyle.Fill,
                DropDownStyle = ComboBoxStyle.DropDownList,
                DrawMode = DrawMode.OwnerDrawFixed,
            };
            this.comboBox.DrawItem += this.ComboBox_DrawItem;
            this.comboBox.SelectedIndexChanged += (sender, e) => this.SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(this.comboBox.SelectedIndex));
            this.Controls.Add(this.comboBox);
            this.DropDownListElement = new RadDropDownListElement(this.comboBox);
            this.DropDownListElement.ListElement.ElementTree = new ComponentThemableElementTree(this.GetVisualItemAt);
        }

        public event PositionChangedEventHandler SelectedIndexChanged;

        public event VisualListItemFormattingEventHandler VisualListItemFormatting;

        public RadDropDownListElement DropDownListElement { get; private set; }

        /// <summary>
        /// The list whose elements become the items; the first becomes the selected one.
        /// </summary>
        public object DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
                this.items.Clear();
                this.visualItems.Clear();
                if (value is IEnumerable elements)
                {
                    foreach (var element in elements)
                    {
                        this.items.Add(new RadListDataItem(element));
                    }
                }

                this.comboBox.Items.Clear();
                this.comboBox.Items.AddRange(this.items.ToArray());
                this.comboBox.SelectedIndex = this.items.Count > 0 ? 0 : -1;
            }
        }

        public RadListDataItem SelectedItem
        {
            get { return this.comboBox.SelectedItem as RadListDataItem; }
        }

        private RadListVisualItem GetVisualItem(int index)
        {
            var item = this.items[index];
            RadListVisualItem visualItem;
            if (!this.visualItems.TryGetValue(item, out visualItem))
            {
                visualItem = new RadListVisualItem { Data = item };
                this.visualItems.Add(item, visualItem);
            }

            return visualItem;
        }

        private RadElement GetVisualItemAt(Point point)
        {
            // The item at a point is found by its row alone: with ItemHeight 20, a point at Y 45
            // gives index 2. The vendor's element tree instead finds the element whose bounds hold
            // the point.
            int index = this.comboBox.ItemHeight > 0 ? point.Y / this.comboBox.ItemHeight : -1;
            return index >= 0 && index < this.items.Count ? this.GetVisualItem(index) : null;
        }

        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= this.items.Count)
            {
                e.DrawBackground();
                return;
            }

            var visualItem = this.GetVisualItem(e.Index);
            visualItem.Selected = (e.State & DrawItemState.Selected) != 0;
            this.VisualListItemFormatting?.Invoke(this, new VisualItemFormattingEventArgs(visualItem));

            var back = !visualItem.BackColor.IsEmpty ? visualItem.BackColor : (visualItem.Selected ? SystemColors.Highlight : this.comboBox.BackColor);
            var fore = !visualItem.ForeColor.IsEmpty ? visualItem.ForeColor : (visualItem.Selected ? SystemColors.HighlightText : this.comboBox.ForeColor);
            using (var brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            TextRenderer.DrawText(e.Graphics, this.items[e.Index].Text, visualItem.Font ?? e.Font, e.Bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
