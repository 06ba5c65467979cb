/*
 * Maps a string to Visibility for WPF bindings: null or empty gives Collapsed, and anything else
 * gives Visible, including whitespace. A non-string value throws ArgumentException. ConvertBack
 * throws NotSupportedException, so the converter serves one-way bindings only.
 */
using System;
using System.Windows;

using System.Globalization;
using System.Windows.Data;

namespace Telerik.VSX.Notifications.UI.Converters
{
    public class IsNullOrEmptyStringToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && !(value is string))
            {
                throw new ArgumentException("Input value must be a string.");
            }

            string input = (string)value;
            if (string.IsNullOrEmpty(input))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
