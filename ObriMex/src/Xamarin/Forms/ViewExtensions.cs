/*
 * Reads and writes View properties by name through reflection, so Text and FontSize can be used on
 * any view type that declares them without knowing that type. Each access searches the type's
 * runtime properties, including inherited ones, for an exact name match.
 */
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Xamarin.Forms
{
    public static class ViewExtensions
    {
        private const string TextProperty = "Text";
        private const string FontSizeProperty = "FontSize";

        public static string GetText(this View view)
        {
            return view.GetValue<string>(TextProperty);
        }

        public static void SetText(this View view, string value)
        {
            view.SetValue(TextProperty, value);
        }

        public static double GetFontSize(this View view)
        {
            return view.GetValue<double>(FontSizeProperty);
        }

        public static void SetFontSize(this View view, double value)
        {
            view.SetValue(FontSizeProperty, value);
        }

        public static TResult GetValue<TResult>(this View view, string propertyName)
        {
            // If no property matches, GetProperty returns null and this throws
            // NullReferenceException; a stored value that isn't a TResult throws
            // InvalidCastException.
            return (TResult)view.GetProperty(propertyName).GetValue(view);
        }

        public static void SetValue<TValue>(this View view, string propertyName, TValue value)
        {
            view.GetProperty(propertyName).SetValue(view, value);
        }

        public static PropertyInfo GetProperty(this View view, string propertyName)
        {
            // Returns null when the type has no property with this exact, case-sensitive name.
            return view.GetType().GetRuntimeProperties().FirstOrDefault(p => p.Name == propertyName);
        }
    }
}
