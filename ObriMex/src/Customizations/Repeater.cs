using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// A StackLayout that makes one child per item of ItemsSource from ItemTemplate (a
    /// DataTemplateSelector picks the template per item; a ViewCell template gives its View).
    /// Each child gets its item as BindingContext. The children are made again whenever the
    /// source, the template or the colour changes, or the source raises CollectionChanged.
    /// </summary>
    public class Repeater : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Repeater), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Repeater), null, propertyChanged: Refresh);
        public static readonly BindableProperty EvenItemColorProperty = BindableProperty.Create(nameof(EvenItemColor), typeof(Color), typeof(Repeater), Color.Default, propertyChanged: Refresh);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        /// <summary>
        /// Background of the items at even positions counted from zero (first, third, ...).
        /// Color.Default leaves every item as its template made it.
        /// </summary>
        public Color EvenItemColor { get => (Color)GetValue(EvenItemColorProperty); set => SetValue(EvenItemColorProperty, value); }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var repeater = (Repeater)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= repeater.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += repeater.OnCollectionChanged;
            repeater.Populate();
        }

        static void Refresh(BindableObject bindable, object oldValue, object newValue) => ((Repeater)bindable).Populate();

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Populate();

        void Populate()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;

            int index = 0;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template?.CreateContent();
                var view = content is ViewCell cell ? cell.View : content as View;
                if (view == null)
                    continue;

                view.BindingContext = item;
                if (index++ % 2 == 0 && EvenItemColor != Color.Default)
                    view.BackgroundColor = EvenItemColor;
                Children.Add(view);
            }
        }
    }
}
