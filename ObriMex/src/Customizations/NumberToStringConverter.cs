/*
 * Formats a number with configurable group and decimal separators. DecimalDigits decimals are
 * shown only when the value has a fractional part. With the defaults, 1500 gives "1.500" and
 * 1234.5 gives "1.234,5".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class NumberToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converted to float, so only about seven significant digits are kept.
            float number = System.Convert.ToSingle(value);

            // Clones the format so changing the separators leaves the culture's own format
            // untouched; a culture's NumberFormat can be read-only.
            var numberFormat = (NumberFormatInfo)culture.NumberFormat.Clone();
            numberFormat.NumberGroupSeparator = this.GroupSeparator;
            numberFormat.NumberDecimalSeparator = this.DecimalSeparator;
            // Negative values work too: -2.5 minus its floor -3 is 0.5, so decimals are shown.
            numberFormat.NumberDecimalDigits = number - Math.Floor(number) > 0
                ? this.DecimalDigits
                : 0;

            return number.ToString("n", numberFormat); 
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public string GroupSeparator { get; set; } = ".";
        public string DecimalSeparator { get; set; } = ",";
        public int DecimalDigits { get; set; } = 1;
    }
}
