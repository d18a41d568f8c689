/*
 * Builds a one-way display string for a byte count. It joins the results of
 * BytesToReadableConverter and BytesToDataUnitConverter, in that order, with a space between.
 */
using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class BytesToStringDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var unit = new BytesToDataUnitConverter();
            // Both inner converters get the same value, target type, parameter and culture. A null
            // result from either would make ToString throw here.
            string unitString = unit.Convert(value, targetType, parameter, culture).ToString();

            var readable = new BytesToReadableConverter();
            string readableString = readable.Convert(value, targetType, parameter, culture).ToString();

            return $"{readableString} {unitString}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way binding is supported, so converting back always throws.
            throw new NotSupportedException();
        }
    }
}
