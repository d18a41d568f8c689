/*
 * Turns a bound double into a bool by comparing it with a threshold. The threshold is the
 * converter parameter when it parses as a double, otherwise Value1. Between ignores the parameter
 * and tests the inclusive range Value1 to Value2. Any exception on the way yields false.
 */
using ObriMex.Models;
using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class DoubleComparisonConverter : IValueConverter
    {
        public ComparisonOperator Operator { get; set; }
        public double? Value1 { get; set; }
        public double? Value2 { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Unboxing needs a boxed double exactly. An int, a float or null throws here, and
                // the catch turns that into false.
                double val = (double)value;
                double val1;
                // double.TryParse uses the current culture, so the decimal separator in the
                // parameter text must match that culture.
                if (parameter != null && double.TryParse(parameter.ToString(), out double parameter_value))
                {
                    val1 = parameter_value;
                }
                else
                {
                    // With no usable parameter and a null Value1, .Value throws and the result is
                    // false.
                    val1 = Value1.Value;
                }

                bool result = false;
                switch (Operator)
                {
                    // double.Equals treats NaN as equal to NaN, unlike ==.
                    case ComparisonOperator.Equal: result = val.Equals(val1); break;
                    case ComparisonOperator.NotEqual: result = !val.Equals(val1); break;
                    case ComparisonOperator.Greater: result = val > val1; break;
                    case ComparisonOperator.GreaterEqual: result = val >= val1; break;
                    case ComparisonOperator.Minor: result = val < val1; break;
                    case ComparisonOperator.MinorEqual: result = val <= val1; break;
                    // These are lifted comparisons, so a null Value1 or Value2 gives false.
                    // Example: Value1 2, Value2 5 and value 5.0 give true.
                    case ComparisonOperator.Between: result = val >= Value1 && val <= Value2; break;
                }

                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
