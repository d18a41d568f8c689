using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Whole days from today to a date: 0 today, 1 tomorrow, negative once past. Gives null for
    /// anything that is not a date.
    /// </summary>
    public class RemainingDaysConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is DateTime date ? (object)(date.Date - DateTime.Today).Days : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A card's expiry as "MM/YY". Takes a DateTime or the text the payment service sends: "MMYY",
    /// "MM/YY", "MM/YYYY" or any date DateTime can parse. Text it cannot read is shown as it is.
    /// </summary>
    public class DueDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            CardDueDate.TryParse(value, out DateTime month) ? month.ToString("MM/yy", CultureInfo.InvariantCulture) : value?.ToString();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// ExpiredColor once the card's expiry month (read as in DueDateConverter) is over; otherwise
    /// the Color given as parameter (Color.Default when there is none).
    /// </summary>
    public class DueDateToColorConverter : IValueConverter
    {
        public Color ExpiredColor { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            CardDueDate.TryParse(value, out DateTime month) && month.AddMonths(1) <= DateTime.Today
                ? ExpiredColor
                : parameter is Color color ? color : Color.Default;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Reads a card expiry into the first day of its month.
    /// </summary>
    static class CardDueDate
    {
        public static bool TryParse(object value, out DateTime month)
        {
            month = default(DateTime);
            if (value is DateTime date)
            {
                month = new DateTime(date.Year, date.Month, 1);
                return true;
            }

            var text = value?.ToString().Trim() ?? string.Empty;
            var match = Regex.Match(text, @"^(\d{2})/?(\d{2}|\d{4})$");
            if (match.Success)
            {
                int m = int.Parse(match.Groups[1].Value);
                int y = int.Parse(match.Groups[2].Value);
                if (m < 1 || m > 12)
                    return false;
                month = new DateTime(y < 100 ? 2000 + y : y, m, 1);
                return true;
            }

            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                month = new DateTime(date.Year, date.Month, 1);
                return true;
            }
            return false;
        }
    }
}
