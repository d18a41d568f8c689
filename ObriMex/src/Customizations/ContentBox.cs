/*
 * Defines the app's card layout and three variants built on it. ContentBox keeps an optional
 * header at the top of its children, creating it only when first needed and inserting or removing
 * it as the header properties change. MessageBox adds a Text property, which ErrorBox shows
 * through a label bound to the box itself. SelectionBox recolours its background and all nested
 * labels from its Selected state, and repeats this whenever a child is added, so content added
 * later gets the colours too.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// The app's card: a StackLayout whose first child is a header (icon and title) while
    /// IsHeaderVisible is true and an icon or title is set. Shadow, border and corner values are
    /// only carried for platform renderers; the shared code draws none of them.
    /// </summary>
    public class ContentBox : StackLayout
    {
        /// <summary>
        /// These shadow, corner and border properties have no change callbacks here, so they take
        /// effect only through a renderer that reads them.
        /// </summary>
        public static readonly BindableProperty ShadowColorProperty = BindableProperty.Create(nameof(ShadowColor), typeof(Color), typeof(ContentBox), Color.Default);
        public static readonly BindableProperty ShadowOpacityProperty = BindableProperty.Create(nameof(ShadowOpacity), typeof(float), typeof(ContentBox), 1f);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(ContentBox), 0f);
        public static readonly BindableProperty CornerRadiusTopLeftProperty = BindableProperty.Create(nameof(CornerRadiusTopLeft), typeof(bool), typeof(ContentBox), true);
        public static readonly BindableProperty CornerRadiusTopRightProperty = BindableProperty.Create(nameof(CornerRadiusTopRight), typeof(bool), typeof(ContentBox), true);
        public static readonly BindableProperty CornerRadiusBottomLeftProperty = BindableProperty.Create(nameof(CornerRadiusBottomLeft), typeof(bool), typeof(ContentBox), true);
        public static readonly BindableProperty CornerRadiusBottomRightProperty = BindableProperty.Create(nameof(CornerRadiusBottomRight), typeof(bool), typeof(ContentBox), true);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(float), typeof(ContentBox), 0f);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ContentBox), Color.Default);
        /// <summary>
        /// The three header properties share one callback, so any of them can show, hide or refill
        /// the header.
        /// </summary>
        public static readonly BindableProperty IsHeaderVisibleProperty = BindableProperty.Create(nameof(IsHeaderVisible), typeof(bool), typeof(ContentBox), true, propertyChanged: HeaderChanged);
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(ContentBox), null, propertyChanged: HeaderChanged);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ContentBox), null, propertyChanged: HeaderChanged);

        public Color ShadowColor { get => (Color)GetValue(ShadowColorProperty); set => SetValue(ShadowColorProperty, value); }
        public float ShadowOpacity { get => (float)GetValue(ShadowOpacityProperty); set => SetValue(ShadowOpacityProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public bool CornerRadiusTopLeft { get => (bool)GetValue(CornerRadiusTopLeftProperty); set => SetValue(CornerRadiusTopLeftProperty, value); }
        public bool CornerRadiusTopRight { get => (bool)GetValue(CornerRadiusTopRightProperty); set => SetValue(CornerRadiusTopRightProperty, value); }
        public bool CornerRadiusBottomLeft { get => (bool)GetValue(CornerRadiusBottomLeftProperty); set => SetValue(CornerRadiusBottomLeftProperty, value); }
        public bool CornerRadiusBottomRight { get => (bool)GetValue(CornerRadiusBottomRightProperty); set => SetValue(CornerRadiusBottomRightProperty, value); }
        public float BorderWidth { get => (float)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public bool IsHeaderVisible { get => (bool)GetValue(IsHeaderVisibleProperty); set => SetValue(IsHeaderVisibleProperty, value); }
        public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        /// <summary>
        /// These fields stay null until the header is first needed. Once created, they are kept for
        /// the life of the box, even while the header is hidden.
        /// </summary>
        StackLayout header;
        Image headerIcon;
        Label headerTitle;

        static void HeaderChanged(BindableObject bindable, object oldValue, object newValue) => ((ContentBox)bindable).UpdateHeader();

        /// <summary>
        /// The header is made on first need and kept at index 0 of Children only while shown, so a
        /// box without header holds only its own content.
        /// </summary>
        void UpdateHeader()
        {
            // A header needs IsHeaderVisible plus an Icon or a Title. For example, a Title with
            // IsHeaderVisible false shows nothing, while an Icon alone shows a header with an
            // empty label.
            bool show = IsHeaderVisible && (!string.IsNullOrEmpty(Icon) || !string.IsNullOrEmpty(Title));
            if (header == null)
            {
                // With no header yet and none wanted, there is nothing to remove, so boxes that
                // never show a header never build its views.
                if (!show) return;
                headerIcon = new Image { HeightRequest = 24, Aspect = Aspect.AspectFit };
                headerTitle = new Label { HorizontalTextAlignment = TextAlignment.Start };
                // Style and colour are dynamic resources, so the title follows the app's
                // ModuleTitle style and CybenoBlue colour as they are defined.
                headerTitle.SetDynamicResource(StyleProperty, "ModuleTitle");
                headerTitle.SetDynamicResource(Label.TextColorProperty, "CybenoBlue");
                header = new StackLayout { Orientation = StackOrientation.Horizontal, HeightRequest = 48, Padding = new Thickness(16, 0), Children = { headerIcon, headerTitle } };
            }

            // The header views are refilled even when the header is about to be removed, so hiding
            // and showing it again keeps them current.
            headerIcon.Source = string.IsNullOrEmpty(Icon) ? null : (ImageSource)Icon;
            // Hiding the icon lets a title-only header start with the title instead of an empty
            // image slot.
            headerIcon.IsVisible = !string.IsNullOrEmpty(Icon);
            headerTitle.Text = Title;

            // The Contains checks keep the header from being inserted twice or removed when
            // absent. Inserting at index 0 puts it above content whether that content was added
            // before or after it.
            if (show && !Children.Contains(header))
                Children.Insert(0, header);
            else if (!show && Children.Contains(header))
                Children.Remove(header);
        }
    }

    /// <summary>
    /// A box that carries a message. Subclasses decide how Text is shown (WarningBox in its XAML,
    /// ErrorBox with a label of its own).
    /// </summary>
    public class MessageBox : ContentBox
    {
        /// <summary>
        /// Text has no callback here; subclasses show it through bindings.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MessageBox), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    /// <summary>
    /// Shows Text in the app's error text style. Its look comes from the app-wide "ErrorBox"
    /// style (Resources/ErrorBoxResources.xaml).
    /// </summary>
    public class ErrorBox : MessageBox
    {
        public ErrorBox()
        {
            // ErrorText is applied as a dynamic resource, so the label follows that style as the
            // app's resources define it.
            var label = new Label();
            label.SetDynamicResource(StyleProperty, "ErrorText");
            // The binding source is this box rather than the inherited BindingContext, so the
            // label always shows the box's own Text, whatever view model the box sits in.
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            // The label is added after base construction, so a header inserted later still lands
            // above it at index 0.
            Children.Add(label);
        }
    }

    /// <summary>
    /// A box with a selected state (set by ButtonContainer): the background and the colour of
    /// every label inside follow Selected. Colours left at Color.Default are not applied.
    /// </summary>
    public class SelectionBox : ContentBox
    {
        /// <summary>
        /// All five properties rerun UpdateSelection, so a colour changed while the box is selected
        /// applies at once.
        /// </summary>
        public static readonly BindableProperty SelectedProperty = BindableProperty.Create(nameof(Selected), typeof(bool), typeof(SelectionBox), false, propertyChanged: SelectionChanged);
        public static readonly BindableProperty BackgroundSelectedProperty = BindableProperty.Create(nameof(BackgroundSelected), typeof(Color), typeof(SelectionBox), Color.Default, propertyChanged: SelectionChanged);
        public static readonly BindableProperty BackgroundUnselectedProperty = BindableProperty.Create(nameof(BackgroundUnselected), typeof(Color), typeof(SelectionBox), Color.Default, propertyChanged: SelectionChanged);
        public static readonly BindableProperty TextColorSelectedProperty = BindableProperty.Create(nameof(TextColorSelected), typeof(Color), typeof(SelectionBox), Color.Default, propertyChanged: SelectionChanged);
        public static readonly BindableProperty TextColorUnselectedProperty = BindableProperty.Create(nameof(TextColorUnselected), typeof(Color), typeof(SelectionBox), Color.Default, propertyChanged: SelectionChanged);

        public bool Selected { get => (bool)GetValue(SelectedProperty); set => SetValue(SelectedProperty, value); }
        public Color BackgroundSelected { get => (Color)GetValue(BackgroundSelectedProperty); set => SetValue(BackgroundSelectedProperty, value); }
        public Color BackgroundUnselected { get => (Color)GetValue(BackgroundUnselectedProperty); set => SetValue(BackgroundUnselectedProperty, value); }
        public Color TextColorSelected { get => (Color)GetValue(TextColorSelectedProperty); set => SetValue(TextColorSelectedProperty, value); }
        public Color TextColorUnselected { get => (Color)GetValue(TextColorUnselectedProperty); set => SetValue(TextColorUnselectedProperty, value); }

        static void SelectionChanged(BindableObject bindable, object oldValue, object newValue) => ((SelectionBox)bindable).UpdateSelection();

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            // Recolouring on each added child means labels in children added after Selected was
            // set still get the current text colour.
            UpdateSelection();
        }

        void UpdateSelection()
        {
            var background = Selected ? BackgroundSelected : BackgroundUnselected;
            // Color.Default means unset here. For example, if BackgroundSelected is left at
            // Default, the box keeps its existing BackgroundColor when it becomes selected.
            if (background != Color.Default)
                BackgroundColor = background;

            var textColor = Selected ? TextColorSelected : TextColorUnselected;
            if (textColor != Color.Default)
                foreach (var label in Labels(this))
                    label.TextColor = textColor;
        }

        /// <summary>
        /// Walks the logical tree depth first and yields each Label it reaches, without searching
        /// inside a Label. The header title is a Label in a logical child, so it is included and
        /// takes the selection text colour too.
        /// </summary>
        static IEnumerable<Label> Labels(Element element) =>
            element is Label label ? new[] { label } : ((IElementController)element).LogicalChildren.SelectMany(Labels);
    }
}
