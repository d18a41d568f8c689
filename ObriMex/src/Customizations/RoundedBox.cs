using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// A BoxView that the platform renderer fills with BackgroundColor as a rectangle rounded by
    /// CornerRadius (one radius for all corners, in Forms units).
    /// </summary>
    public class RoundedBox : BoxView
    {
        public new static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(RoundedBox), 0d);

        public new double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }
}
