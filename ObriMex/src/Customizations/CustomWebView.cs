/*
 * Extends the Forms web view with a bindable ScalePageToFit flag that is false by default and
 * bound one way; this class only stores the value and does nothing else with it.
 */
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty ScalePageToFitProperty =
            BindableProperty.Create(nameof(ScalePageToFit), typeof(bool), typeof(bool), default(bool), BindingMode.OneWay);

        public bool ScalePageToFit
        {
            get => (bool)GetValue(ScalePageToFitProperty);
            set => SetValue(ScalePageToFitProperty, value);
        }
    }
}
