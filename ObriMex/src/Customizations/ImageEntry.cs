using System.Linq;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Entry with an icon and a coloured underline; the platform renderer draws Image (sized
    /// ImageWidth x ImageHeight dp, on the ImageAlignment side) and BorderColor, FocusedColor
    /// while focused.
    /// </summary>
    public class ImageEntry : Entry
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(ImageEntry), string.Empty);
        public static readonly BindableProperty ImageAlignmentProperty = BindableProperty.Create(nameof(ImageAlignment), typeof(ImageAlignment), typeof(ImageEntry), ImageAlignment.Left);
        public static readonly BindableProperty ImageWidthProperty = BindableProperty.Create(nameof(ImageWidth), typeof(int), typeof(ImageEntry), 24);
        public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(nameof(ImageHeight), typeof(int), typeof(ImageEntry), 24);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ImageEntry), Color.Default);
        public static readonly BindableProperty FocusedColorProperty = BindableProperty.Create(nameof(FocusedColor), typeof(Color), typeof(ImageEntry), Color.Default);

        /// <summary>
        /// VisualElement.IsFocused is read-only, but the views bind it two-way to move the focus
        /// from the view model. This settable one follows the real focus and asks for it when set.
        /// </summary>
        public new static readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(ImageEntry), false, BindingMode.TwoWay, propertyChanged: OnIsFocusedChanged);

        public string Image { get => (string)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public ImageAlignment ImageAlignment { get => (ImageAlignment)GetValue(ImageAlignmentProperty); set => SetValue(ImageAlignmentProperty, value); }
        public int ImageWidth { get => (int)GetValue(ImageWidthProperty); set => SetValue(ImageWidthProperty, value); }
        public int ImageHeight { get => (int)GetValue(ImageHeightProperty); set => SetValue(ImageHeightProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public new bool IsFocused { get => (bool)GetValue(IsFocusedProperty); set => SetValue(IsFocusedProperty, value); }

        public ImageEntry()
        {
            Focused += (sender, e) => IsFocused = true;
            Unfocused += (sender, e) => IsFocused = false;
        }

        static void OnIsFocusedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = (ImageEntry)bindable;
            bool hasFocus = ((VisualElement)entry).IsFocused;
            if ((bool)newValue && !hasFocus)
                entry.Focus();
            else if (!(bool)newValue && hasFocus)
                entry.Unfocus();
        }
    }

    /// <summary>
    /// Entry for a mobile number. Text holds only the digits typed (anything else, the Separator
    /// included, is dropped), and IsValid tells whether they make a Cybeno number
    /// (PhoneNumber.IsCybeno). Separator is for display by a platform renderer only.
    /// </summary>
    public class PhoneNumberImageEntry : ImageEntry
    {
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(PhoneNumberImageEntry), false, BindingMode.TwoWay);
        public static readonly BindableProperty SeparatorProperty = BindableProperty.Create(nameof(Separator), typeof(string), typeof(PhoneNumberImageEntry), string.Empty);

        public bool IsValid { get => (bool)GetValue(IsValidProperty); set => SetValue(IsValidProperty, value); }
        public string Separator { get => (string)GetValue(SeparatorProperty); set => SetValue(SeparatorProperty, value); }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName != TextProperty.PropertyName || Text == null)
                return;

            var digits = new string(Text.Where(char.IsDigit).ToArray());
            if (digits != Text)
                Text = digits;
            else
                IsValid = PhoneNumber.IsCybeno(digits);
        }
    }
}
