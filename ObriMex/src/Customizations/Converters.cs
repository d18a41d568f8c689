using System;
using System.Globalization;

using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class BooleanNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws when value is null or not a bool, so bindings must always supply a bool.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negation is its own inverse, so the two-way path gives back the original value.
            return !(bool)value;
        }
    }

    public class BytesToDataUnitConverter : IValueConverter
    {
        const float bytesToMegaBytes = 1048576f;
        const float megaBytesToGigaBytes = 1024f;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueInBytes = System.Convert.ToSingle(value);
            var valueInMegaBytes = valueInBytes / bytesToMegaBytes;

            // Switches to GB only above 1024 MB, so exactly 1 GiB (1073741824 bytes) still reads
            // "MB".
            return valueInMegaBytes > megaBytesToGigaBytes ? "GB" : "MB";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class BytesToGBytesConverter : IValueConverter
    {
        const float bytesToMegaBytes = 1048576f;
        const float megaBytesToGigaBytes = 1024f;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueInBytes = System.Convert.ToSingle(value);
            var valueInMegaBytes = valueInBytes / bytesToMegaBytes;
            float valueInGigaBytes;
            // Anything under 1 MiB shows as 0, e.g. 524288 bytes gives 0 rather than 0.0005.
            if (valueInMegaBytes < 1) valueInGigaBytes = 0; // let's make the decimal point only present if Mb > 0
            else valueInGigaBytes = valueInMegaBytes / megaBytesToGigaBytes;

            // Two decimals, e.g. 1610612736 bytes gives 1536 MB and then 1.5.
            return System.Convert.ToSingle(Math.Round(valueInGigaBytes, 2));
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class BytesToReadableConverter : IValueConverter
    {
        const float bytesToMegaBytes = 1048576f;
        const float megaBytesToGigaBytes = 1024f;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueInBytes = System.Convert.ToSingle(value);
            var valueInMegaBytes = valueInBytes / bytesToMegaBytes;
            float readableValue;
            // Up to 1024 MB the value is floored, so 1.9 MB shows as 1; above that it is GB with
            // decimals kept.
            if (valueInMegaBytes < 1) readableValue = 0; // hide the decimal point if we haven't download at least 1 mb
            else if (valueInMegaBytes <= megaBytesToGigaBytes) readableValue = (float)Math.Floor(valueInMegaBytes);
            else readableValue = valueInMegaBytes / megaBytesToGigaBytes;

            return new NumberToStringConverter().Convert(readableValue, targetType, parameter, culture);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class IsNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// True for null, empty or whitespace text. Unlike NullOrEmptyConverter, which gives back
    /// display text, this one gives a bool for IsVisible bindings.
    /// </summary>
    public class IsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrWhiteSpace(value?.ToString());
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class DoubleAbsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Math.Abs(System.Convert.ToDouble(value));
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// True when the value is a sequence with at least one item; false for null.
    /// </summary>
    public class EnumerableHasItemsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is System.Collections.IEnumerable items && items.GetEnumerator().MoveNext();
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// How many characters are left of Max for the text given, never below zero.
    /// </summary>
    public class RemainingCharactersConverter : IValueConverter
    {
        public int Max { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Math.Max(0, Max - (value?.ToString().Length ?? 0));
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// True when the text is longer than the length given as parameter (0 when there is none),
    /// e.g. "500MB" with "0" gives true and null or "" gives false.
    /// </summary>
    public class GraterLengthToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int.TryParse(parameter?.ToString(), out int length);
            return (value?.ToString().Length ?? 0) > length;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
