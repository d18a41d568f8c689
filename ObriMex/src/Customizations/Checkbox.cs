/*
 * A horizontal image and label that together act as a check box. All seven bindable properties
 * share one Refresh callback, which rewrites the image and every label setting from the current
 * values, so no property has an update path of its own. The tap recognizer added in the
 * constructor flips Checked. That runs Refresh and, through the two-way default, pushes the new
 * value back to a bound source.
 */
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// A check box: CheckedImage or UncheckedImage followed by DefaultText. A tap toggles Checked,
    /// which is bound two-way by default.
    /// </summary>
    public class Checkbox : StackLayout
    {
        /// <summary>
        /// The TwoWay default means a tap writes back to the bound view-model property without the
        /// XAML having to ask for it.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(Checkbox), false, BindingMode.TwoWay, propertyChanged: Refresh);
        public static readonly BindableProperty CheckedImageProperty = BindableProperty.Create(nameof(CheckedImage), typeof(string), typeof(Checkbox), null, propertyChanged: Refresh);
        public static readonly BindableProperty UncheckedImageProperty = BindableProperty.Create(nameof(UncheckedImage), typeof(string), typeof(Checkbox), null, propertyChanged: Refresh);
        public static readonly BindableProperty DefaultTextProperty = BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(Checkbox), null, propertyChanged: Refresh);
        public static readonly BindableProperty FontNameProperty = BindableProperty.Create(nameof(FontName), typeof(string), typeof(Checkbox), null, propertyChanged: Refresh);
        /// <summary>
        /// While no size is set, the -1 default is passed to the label unchanged.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Checkbox), -1d, propertyChanged: Refresh);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Checkbox), Color.Default, propertyChanged: Refresh);

        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }
        public string CheckedImage { get => (string)GetValue(CheckedImageProperty); set => SetValue(CheckedImageProperty, value); }
        public string UncheckedImage { get => (string)GetValue(UncheckedImageProperty); set => SetValue(UncheckedImageProperty, value); }
        public string DefaultText { get => (string)GetValue(DefaultTextProperty); set => SetValue(DefaultTextProperty, value); }
        public string FontName { get => (string)GetValue(FontNameProperty); set => SetValue(FontNameProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

        readonly Image image = new Image { Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.Center };
        readonly Label label = new Label { VerticalTextAlignment = TextAlignment.Center };

        public Checkbox()
        {
            Orientation = StackOrientation.Horizontal;
            Children.Add(image);
            Children.Add(label);
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Checked = !Checked) });
        }

        /// <summary>
        /// Refresh runs only on a change, so a new box shows nothing until some property is set.
        /// From then on, each call applies all properties at once, so the order in which XAML sets
        /// them does not matter.
        /// </summary>
        static void Refresh(BindableObject bindable, object oldValue, object newValue)
        {
            var checkbox = (Checkbox)bindable;
            var source = checkbox.Checked ? checkbox.CheckedImage : checkbox.UncheckedImage;
            // A null or empty path clears the image instead of being turned into a source. A
            // non-empty string goes through ImageSource's implicit string conversion.
            checkbox.image.Source = string.IsNullOrEmpty(source) ? null : (ImageSource)source;
            checkbox.label.Text = checkbox.DefaultText;
            checkbox.label.FontFamily = checkbox.FontName;
            checkbox.label.FontSize = checkbox.FontSize;
            checkbox.label.TextColor = checkbox.TextColor;
        }
    }
}
