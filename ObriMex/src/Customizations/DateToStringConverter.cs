/*
 * Shows a DateTime as day/month/year and parses text back into a DateTime when the binding writes
 * back.
 */
using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class DateToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-DateTime values, null included, give null instead of throwing.
            if (!(value is DateTime))
            {
                return null;
            }

            return ((DateTime)value).ToString("dd/MM/yyyy");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parses with the current culture; unreadable text throws FormatException.
            return DateTime.Parse(value.ToString());
        }
    }
}
