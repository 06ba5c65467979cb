/*
 * Turns an enum value into its name for a WPF binding and shows nothing for the Dev value. The
 * binding is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.VSX.WizardEngine.Converters
{
  public class DistributionConfigurationToStringConverter : IValueConverter
    {
        private const string DistributionConfigurationDevValue = "Dev";
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The check is on the value's ToString name. Null, values that are not enums, and a
            // member named Dev all give an empty string.
            if (value != null &&
                value.GetType().IsEnum &&
                value.ToString() != DistributionConfigurationDevValue)
            {
                return value.ToString();
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws, so a binding must not write values back.
            throw new NotSupportedException();
        }
    }
}
