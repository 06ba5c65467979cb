// Stand-in for the vendor's WPF RadNumericUpDown: a text box holding a number between Minimum and
// Maximum, written with NumberFormatInfo and stepped by SmallChange with the Up and Down keys.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This stub derives from TextBox. The vendor's control is a templated control that also has
    /// increase and decrease buttons, but here the value changes only by typing or by the Up and
    /// Down keys.
    /// </summary>
    public class RadNumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(null, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(RadNumericUpDown), new FrameworkPropertyMetadata(0d, OnRangeChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(RadNumericUpDown), new FrameworkPropertyMetadata(100d, OnRangeChanged));

        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(
            "SmallChange", typeof(double), typeof(RadNumericUpDown), new FrameworkPropertyMetadata(1d));

        private NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;

        public double? Value
        {
            get { return (double?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        public double SmallChange
        {
            get { return (double)this.GetValue(SmallChangeProperty); }
            set { this.SetValue(SmallChangeProperty, value); }
        }

        public NumberFormatInfo NumberFormatInfo
        {
            get { return this.numberFormatInfo; }
            set
            {
                this.numberFormatInfo = value;
                this.ShowValue();
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                double step = e.Key == Key.Up ? this.SmallChange : -this.SmallChange;
                this.Value = (this.Value ?? this.Minimum) + step;
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            double parsed;
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Value = null;
            }
            else if (double.TryParse(this.Text, NumberStyles.Number, this.numberFormatInfo, out parsed))
            {
                this.Value = parsed;
            }

            this.ShowValue();
            base.OnLostFocus(e);
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var control = (RadNumericUpDown)d;
            var value = (double?)baseValue;
            if (value == null)
            {
                return null;
            }

            return Math.Max(control.Minimum, Math.Min(control.Maximum, value.Value));
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadNumericUpDown)d).ShowValue();
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        private void ShowValue()
        {
            this.Text = this.Value.HasValue ? this.Value.Value.ToString("N", this.numberFormatInfo) : string.Empty;
        }
    }
}
