// Stand-in for Telerik.WinControls.Data.FilterDescriptor, FilterOperator and FilterDescriptorCollection
// of the vendor's WinForms core assembly: a filter on one property of the items a control holds.
using System;
using System.Collections.ObjectModel;

namespace Telerik.WinControls.Data
{
    public enum FilterOperator
    {
        None,
        Contains,
    }

    public class FilterDescriptor
    {
        public FilterDescriptor(string propertyName, FilterOperator filterOperator, object value)
        {
            this.PropertyName = propertyName;
            this.Operator = filterOperator;
            this.Value = value;
        }

        public string PropertyName { get; set; }

        public FilterOperator Operator { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Whether an item passes: its property named PropertyName is read and compared with Value.
        /// Contains ignores case; an empty Value lets every item pass.
        /// </summary>
        public bool IsMatch(object item)
        {
            if (this.Operator == FilterOperator.None || item == null)
            {
                return true;
            }

            var property = item.GetType().GetProperty(this.PropertyName);
            var itemValue = property == null ? null : property.GetValue(item, null);
            var text = Convert.ToString(itemValue) ?? string.Empty;
            var wanted = Convert.ToString(this.Value) ?? string.Empty;
            return text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    /// <summary>
    /// The filters of a control; the control shows the items that pass all of them, and shows them
    /// again whenever the collection changes.
    /// </summary>
    public class FilterDescriptorCollection : ObservableCollection<FilterDescriptor>
    {
    }
}
