/*
 * Declares the bindable border, corner and padding values of a multiline editor; the class has no
 * logic of its own and leaves all drawing to a platform renderer that reads these properties.
 */
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Editor that the platform renderer gives a rounded, bordered background (BorderWidth in
    /// pixels, CornerRadius).
    /// </summary>
    public class MultilineEditor : Editor
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(MultilineEditor), Color.Default);
        /// <summary>
        /// Defaults to 1, so an editor has a one-pixel border unless BorderWidth is set to 0.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(MultilineEditor), 1);
        /// <summary>
        /// A float, unlike BorderWidth; the default is 0.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(MultilineEditor), 0f);
        /// <summary>
        /// default(Thickness) is zero on every side.
        /// </summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(MultilineEditor), default(Thickness));

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public int BorderWidth { get => (int)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
    }
}
