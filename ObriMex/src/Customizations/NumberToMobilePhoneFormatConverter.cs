/*
 * Groups a phone number into blocks of three characters, joined by the separator passed as the
 * converter parameter. Converting back strips that separator again.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class NumberToMobilePhoneFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Existing separators are removed first, then one is appended after each full block of
            // three. Example with parameter " ": "099123456" becomes "099 123 456 ".
            string formated = Regex.Replace(value.ToString().Replace(parameter.ToString(), ""), ".{3}", m => m.Value + parameter.ToString());
            if (formated.EndsWith(parameter.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                // Drops the last character. For a one-character separator, that is exactly the
                // separator added after the final full block.
                return formated.Substring(0, formated.Length - 1);
            }
            return formated;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or empty input converts back to an empty string.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return string.Empty;
            }
            return value.ToString().Replace(parameter.ToString(), "");
        }
    }
}
