/*
 * Formats an amount as money by putting a dollar sign before NumberToStringConverter's output. A
 * space goes between the two unless RemoveSpace is set.
 */
using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class MoneyToStringConverter : IValueConverter
    {
        public bool RemoveSpace { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A fresh instance is made on each call, so its default separators and one decimal
            // digit always apply here.
            var numberConverter = new NumberToStringConverter();
            var valueString = numberConverter.Convert(value, targetType, parameter, culture);

            // Example: 1500 gives "$ 1.500" by default and "$1.500" with RemoveSpace set.
            var space = RemoveSpace ? string.Empty : " ";

            return string.Format("${0}{1}", space, valueString);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
