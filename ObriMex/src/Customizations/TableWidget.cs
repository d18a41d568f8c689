/*
 * Declares a reusable table control whose settings (items, item and header templates, title,
 * header color and an action button's text, icon and command) are Xamarin.Forms bindable
 * properties. The constructor loads the markup, hides the inherited header and then points each
 * direct child's binding context at the control itself. The markup's children can then bind
 * straight to these properties, while the control's own binding context stays with the page that
 * uses it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Customizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TableWidget : ContentBox
    {
        /// <summary>
        /// Two-way, so a binding on the markup side can write a new collection back to the page's
        /// source. Defaults to null, meaning no items.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(TableWidget), default(IEnumerable), BindingMode.TwoWay);

        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(TableWidget), Color.White);

        public static readonly BindableProperty TitleDetailProperty = BindableProperty.Create(nameof(TitleDetail), typeof(string), typeof(TableWidget), string.Empty);

        public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(TableWidget), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// Two-way like ButtonText. A null default means no icon until one is set.
        /// </summary>
        public static readonly BindableProperty ButtonIconProperty = BindableProperty.Create(nameof(ButtonIcon), typeof(ImageSource), typeof(TableWidget), null, BindingMode.TwoWay);

        /// <summary>
        /// No default is given, so the command is null until bound.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty = BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(TableWidget));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(TableWidget));

        /// <summary>
        /// A ControlTemplate rather than a DataTemplate, unlike ItemTemplate.
        /// </summary>
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(ControlTemplate), typeof(TableWidget));


        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Color HeaderBackgroundColor
        {
            get => (Color)GetValue(HeaderBackgroundColorProperty);
            set => SetValue(HeaderBackgroundColorProperty, value);
        }

        public string TitleDetail
        {
            get => (string)GetValue(TitleDetailProperty);
            set => SetValue(TitleDetailProperty, value);
        }

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        public ImageSource ButtonIcon
        {
            get => (ImageSource)GetValue(ButtonIconProperty);
            set => SetValue(ButtonIconProperty, value);
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public ControlTemplate HeaderTemplate
        {
            get => (ControlTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }

        public TableWidget()
        {
            InitializeComponent();

            // Set after InitializeComponent, so this value overrides whatever the markup assigned.
            IsHeaderVisible = false;
            // Must follow InitializeComponent, since the children to rebind only exist once the
            // markup is loaded.
            SetBindingContext();
        }



        /// <summary>
        /// Only children present at call time get the new context. Children added later keep the
        /// one they inherit.
        /// </summary>
        void SetBindingContext()
        {
            Children.ForEach((child) => child.BindingContext = this);
        }
    }
}
