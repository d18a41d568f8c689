/*
 * Holds the bindable styling values of a rounded gradient button, with a separate corner radius
 * for iOS and for Android. The class has no logic, so each value takes effect only through the
 * platform renderer that reads it.
 */
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Button drawn by the platform renderer with rounded corners, a StartColor to EndColor
    /// gradient, ActiveColor while pressed and DisabledColor/DisabledTextColor while disabled. A
    /// transparent ShadowColorEnabled turns the shadow off.
    /// </summary>
    public class RoundedButton : Button
    {
        /// <summary>
        /// Read on iOS only; it defaults to 0.
        /// </summary>
        public static readonly BindableProperty IOSBorderRadiusProperty = BindableProperty.Create(nameof(IOSBorderRadius), typeof(int), typeof(RoundedButton), 0);
        /// <summary>
        /// Kept apart from IOSBorderRadius so each platform can be given its own radius; it also
        /// defaults to 0.
        /// </summary>
        public static readonly BindableProperty AndroidBorderRadiusProperty = BindableProperty.Create(nameof(AndroidBorderRadius), typeof(int), typeof(RoundedButton), 0);
        /// <summary>
        /// StartColor and EndColor are the two ends of the gradient, and both start as
        /// Color.Default.
        /// </summary>
        public static readonly BindableProperty StartColorProperty = BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(RoundedButton), Color.Default);
        public static readonly BindableProperty EndColorProperty = BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(RoundedButton), Color.Default);
        /// <summary>
        /// The fill used while the button is pressed, in place of the gradient.
        /// </summary>
        public static readonly BindableProperty ActiveColorProperty = BindableProperty.Create(nameof(ActiveColor), typeof(Color), typeof(RoundedButton), Color.Default);
        public static readonly BindableProperty DisabledColorProperty = BindableProperty.Create(nameof(DisabledColor), typeof(Color), typeof(RoundedButton), Color.Default);
        public static readonly BindableProperty DisabledTextColorProperty = BindableProperty.Create(nameof(DisabledTextColor), typeof(Color), typeof(RoundedButton), Color.Default);
        /// <summary>
        /// Despite its name this is a colour, not a flag, and Color.Default is its unset value.
        /// </summary>
        public static readonly BindableProperty ShadowColorEnabledProperty = BindableProperty.Create(nameof(ShadowColorEnabled), typeof(Color), typeof(RoundedButton), Color.Default);

        /// <summary>
        /// Each property only wraps GetValue and SetValue, so a binding or style that sets a
        /// BindableProperty field reaches the same stored value.
        /// </summary>
        public int IOSBorderRadius { get => (int)GetValue(IOSBorderRadiusProperty); set => SetValue(IOSBorderRadiusProperty, value); }
        public int AndroidBorderRadius { get => (int)GetValue(AndroidBorderRadiusProperty); set => SetValue(AndroidBorderRadiusProperty, value); }
        public Color StartColor { get => (Color)GetValue(StartColorProperty); set => SetValue(StartColorProperty, value); }
        public Color EndColor { get => (Color)GetValue(EndColorProperty); set => SetValue(EndColorProperty, value); }
        public Color ActiveColor { get => (Color)GetValue(ActiveColorProperty); set => SetValue(ActiveColorProperty, value); }
        public Color DisabledColor { get => (Color)GetValue(DisabledColorProperty); set => SetValue(DisabledColorProperty, value); }
        public Color DisabledTextColor { get => (Color)GetValue(DisabledTextColorProperty); set => SetValue(DisabledTextColorProperty, value); }
        public Color ShadowColorEnabled { get => (Color)GetValue(ShadowColorEnabledProperty); set => SetValue(ShadowColorEnabledProperty, value); }
    }
}
