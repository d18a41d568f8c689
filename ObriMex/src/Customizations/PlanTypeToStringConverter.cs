/*
 * Translates between PlanType values and their display labels, in both directions, through one
 * fixed map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using ObriMex.Models;

namespace ObriMex.Customizations
{
    public class PlanTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Needs a boxed PlanType; a value missing from the map gives a null label.
            var planType = (PlanType)value;

            return map.Where(pair => pair.Value == planType).Select(pair => pair.Key).FirstOrDefault();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var strValue = (string)value;

            // Unknown text gives default(PlanType), which is 0 and matches no named member because
            // the enum starts at 1.
            return map.Where(pair => pair.Key == strValue).Select(pair => pair.Value).FirstOrDefault();
        }

        /// <summary>
        /// Each PlanType appears once, so the reverse lookup in Convert finds at most one label.
        /// </summary>
        private readonly Dictionary<string, PlanType> map = new Dictionary<string, PlanType>()
        {
            { "Controlado", PlanType.Controlled },
            { "Prepago", PlanType.Prepaid },
            { "Libre", PlanType.Regular }
        };
    }
}
