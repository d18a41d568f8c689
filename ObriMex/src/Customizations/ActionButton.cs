/*
 * Extends the Xamarin.Forms Button with two bindable color properties, TapColor and DisabledColor,
 * kept in the BindableProperty system so XAML, styles or bindings can set them.
 */
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Boton de accion
    /// </summary>
    public class ActionButton : Button
    {
        /// <summary>
        /// Defaults to Color.Default, and the TwoWay binding mode means a bound source is updated
        /// when the value is set on the button itself.
        /// </summary>
        public static readonly BindableProperty TapColorProperty =

                BindableProperty.Create(propertyName: "TapColor",
                                        returnType: typeof(Color),
                                        declaringType: typeof(ActionButton),
                                        defaultValue: Color.Default,
                                        defaultBindingMode: BindingMode.TwoWay);

        public Color TapColor
        {
            get { return (Color)GetValue(TapColorProperty); }
            set { SetValue(TapColorProperty, value); }
        }

        /// <summary>
        /// Set up like TapColorProperty: Color.Default until assigned, and two-way binding by
        /// default.
        /// </summary>
        public static readonly BindableProperty DisabledColorProperty =

                BindableProperty.Create(propertyName: "DisabledColor",
                                        returnType: typeof(Color),
                                        declaringType: typeof(ActionButton),
                                        defaultValue: Color.Default,
                                        defaultBindingMode: BindingMode.TwoWay);

        public Color DisabledColor
        {
            get { return (Color)GetValue(DisabledColorProperty); }
            set { SetValue(DisabledColorProperty, value); }
        }
    }
}
