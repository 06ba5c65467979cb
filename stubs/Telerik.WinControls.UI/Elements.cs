// Stand-in for the visual elements of the vendor's WinForms controls assembly (Telerik.WinControls.UI):
// LightVisualElement, the visual items of the list controls, RadCheckBoxElement, and the event
// arguments that hand them to the formatting and check events.
using System;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    public class LightVisualElement : VisualElement
    {
        public bool DrawBorder { get; set; } = true;

        public GradientStyles GradientStyle { get; set; }
    }

    /// <summary>
    /// The check box of a checked list item: its primitives hold the check's look.
    /// </summary>
    public class RadCheckBoxElement : RadElement
    {
        public RadCheckBoxElement()
        {
            this.CheckMarkPrimitive = new CheckMarkPrimitive();
        }

        public CheckMarkPrimitive CheckMarkPrimitive { get; private set; }
    }

    /// <summary>
    /// What a drop-down list shows for one of its items while drawing it.
    /// </summary>
    public class RadListVisualItem : LightVisualElement
    {
        public bool Selected { get; internal set; }

        public RadListDataItem Data { get; internal set; }
    }

    /// <summary>
    /// What a checked list shows for one of its items: the row of the list view.
    /// </summary>
    public class BaseListViewVisualItem : LightVisualElement
    {
        internal BaseListViewVisualItem(ListViewDataItem data)
        {
            this.Data = data;
            this.ToggleElement = new RadCheckBoxElement();
        }

        public ListViewDataItem Data { get; private set; }

        public RadElement ToggleElement { get; private set; }

        public bool Selected
        {
            get { return this.Row != null && this.Row.Selected; }
        }

        /// <summary>The list view's row that shows this item, while it is shown.</summary>
        internal System.Windows.Forms.ListViewItem Row { get; set; }

        internal Action<BaseListViewVisualItem> Apply { get; set; }

        protected override void OnPropertyChanged(RadProperty property)
        {
            base.OnPropertyChanged(property);
            this.Apply?.Invoke(this);
        }
    }

    public class VisualItemFormattingEventArgs : EventArgs
    {
        public VisualItemFormattingEventArgs(RadListVisualItem visualItem)
        {
            this.VisualItem = visualItem;
        }

        public RadListVisualItem VisualItem { get; private set; }
    }

    public delegate void VisualListItemFormattingEventHandler(object sender, VisualItemFormattingEventArgs args);

    public class ListViewItemEventArgs : EventArgs
    {
        public ListViewItemEventArgs(ListViewDataItem item)
        {
            this.Item = item;
        }

        public ListViewDataItem Item { get; private set; }
    }

    public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);

    public class ListViewVisualItemEventArgs : EventArgs
    {
        public ListViewVisualItemEventArgs(BaseListViewVisualItem visualItem)
        {
            this.VisualItem = visualItem;
        }

        public BaseListViewVisualItem VisualItem { get; private set; }
    }

    public delegate void ListViewVisualItemEventHandler(object sender, ListViewVisualItemEventArgs e);
}
