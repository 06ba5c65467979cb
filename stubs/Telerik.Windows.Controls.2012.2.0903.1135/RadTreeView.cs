// Stand-in for the vendor's WPF RadTreeView and RadTreeViewItem: a WPF tree view whose selected item
// can be set, that raises SelectionChanged, and finds an item by its path of header texts.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : TreeView
    {
        public event SelectionChangedEventHandler SelectionChanged;

        public string PathSeparator { get; set; } = "\\";

        public new object SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }
            set
            {
                // Setting null, or an item whose container has not been generated, leaves the
                // selection unchanged in this stub. The vendor's RadTreeView clears the selection
                // when SelectedItem is set to null.
                var container = value as TreeViewItem ?? this.ItemContainerGenerator.ContainerFromItem(value) as TreeViewItem;
                if (container != null)
                {
                    container.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Walks the tree level by level, matching each path segment against an item's text.
        /// </summary>
        public RadTreeViewItem GetItemByPath(string path)
        {
            ItemsControl parent = this;
            RadTreeViewItem found = null;
            foreach (string segment in path.Split(new[] { this.PathSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                found = null;
                parent.UpdateLayout();
                foreach (object item in parent.Items)
                {
                    var container = item as RadTreeViewItem ?? parent.ItemContainerGenerator.ContainerFromItem(item) as RadTreeViewItem;
                    if (container != null && this.GetText(item, container) == segment)
                    {
                        found = container;
                        break;
                    }
                }

                if (found == null)
                {
                    return null;
                }

                found.IsExpanded = true;
                parent = found;
            }

            return found;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            var handler = this.SelectionChanged;
            if (handler != null)
            {
                IList removed = e.OldValue == null ? new object[0] : new[] { e.OldValue };
                IList added = e.NewValue == null ? new object[0] : new[] { e.NewValue };
                handler(this, new SelectionChangedEventArgs(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, removed, added));
            }
        }

        private string GetText(object item, RadTreeViewItem container)
        {
            if (container.Header is string)
            {
                return (string)container.Header;
            }

            if (!string.IsNullOrEmpty(this.DisplayMemberPath))
            {
                var property = item.GetType().GetProperty(this.DisplayMemberPath);
                return property == null ? null : Convert.ToString(property.GetValue(item, null));
            }

            return Convert.ToString(item);
        }
    }

    public class RadTreeViewItem : TreeViewItem
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }
    }
}
