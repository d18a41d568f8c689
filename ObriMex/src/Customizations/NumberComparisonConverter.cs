/*
 * Turns a bound int into a bool by comparing it with a threshold. The threshold is the converter
 * parameter when it parses as an int, otherwise Value1. Between ignores the parameter and tests
 * the inclusive range Value1 to Value2. Any exception on the way yields false.
 */
using ObriMex.Models;
using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class NumberComparisonConverter : IValueConverter
    {
        public ComparisonOperator Operator { get; set; }
        public int? Value1 { get; set; }
        public int? Value2 { get; set; }
        

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Unboxing needs a boxed int exactly. A long, a double or null throws here, and
                // the catch returns false.
                int val = (int)value;
                int val1;
                // A parameter of "3" overrides Value1, while "3.5" fails to parse and falls back
                // to Value1.
                if (parameter != null && int.TryParse(parameter.ToString(), out int parameter_value))
                {
                    val1 = parameter_value;
                }
                else
                {
                    // With no usable parameter and a null Value1, this throws
                    // InvalidOperationException, which is caught below.
                    val1 = Value1.Value;
                }

                bool result = false;
                switch (Operator)
                {                        
                    case ComparisonOperator.Equal: result = val == val1; break;
                    case ComparisonOperator.NotEqual: result = val != val1; break;
                    case ComparisonOperator.Greater: result = val > val1; break;
                    case ComparisonOperator.GreaterEqual: result = val >= val1; break;
                    case ComparisonOperator.Minor: result = val < val1; break;
                    case ComparisonOperator.MinorEqual: result = val <= val1; break;
                    // A null bound makes the lifted comparison false. Example: with Value1 1 and
                    // Value2 3, value 3 gives true and 4 gives false.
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
