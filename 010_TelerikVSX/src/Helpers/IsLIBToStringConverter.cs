/*
 * WPF converter that turns true into the suffix " LIB" and false into an empty string. Converting
 * back is not implemented.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.VSX.Helpers
{
    public class IsLIBToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any non-bool input throws ArgumentException rather than an invalid cast.
            if (!(value is bool))
            {
                throw new ArgumentException("Input value must be a bool.");
            }

            var isLIBValue = (bool)value;

            if (isLIBValue)
            {
                // The leading space keeps the suffix apart from any text it is appended to.
                return " LIB";
            }
            
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

    }
}
