/*
 * Replaces missing text with a placeholder. Null, empty, whitespace-only and non-string values
 * show Display, or an empty string when Display is unset. Any other string passes through
 * unchanged.
 */
using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class NullOrEmptyConverter : IValueConverter
    {
        public string Display { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The as cast turns non-string values into null, so a bound number also shows the
            // placeholder.
            string val = value as string;

            if (string.IsNullOrWhiteSpace(val))
            {
                if (Display != null)
                {
                    return Display;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return val;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
