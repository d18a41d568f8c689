/*
 * Draws a row of dots for a carousel and rebuilds the whole row whenever a bindable property
 * changes or the bound collection reports a change. A change of ItemsSource moves the
 * CollectionChanged subscription from the old collection to the new one, while the other
 * properties only trigger a redraw. Every redraw goes through Populate, which clears the row and
 * counts the items again.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// A centred row of round dots, one per item of ItemsSource; the dot at Position (the
    /// carousel's page) is drawn in CybenoBlue, the others in Gray30.
    /// </summary>
    public class CarouselIndicators : ContentView
    {
        public static readonly BindableProperty IndicatorHeightProperty = BindableProperty.Create(nameof(IndicatorHeight), typeof(double), typeof(CarouselIndicators), 10d, propertyChanged: Refresh);
        public static readonly BindableProperty IndicatorWidthProperty = BindableProperty.Create(nameof(IndicatorWidth), typeof(double), typeof(CarouselIndicators), 10d, propertyChanged: Refresh);
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselIndicators), 0, propertyChanged: Refresh);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselIndicators), null, propertyChanged: OnItemsSourceChanged);

        public double IndicatorHeight { get => (double)GetValue(IndicatorHeightProperty); set => SetValue(IndicatorHeightProperty, value); }
        public double IndicatorWidth { get => (double)GetValue(IndicatorWidthProperty); set => SetValue(IndicatorWidthProperty, value); }
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        readonly StackLayout dots = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Spacing = 8 };

        public CarouselIndicators()
        {
            Content = dots;
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var indicators = (CarouselIndicators)bindable;
            // Unhooking the old collection stops it from redrawing this control after it has been
            // replaced. A source that does not raise CollectionChanged is counted only when it is
            // assigned.
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= indicators.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += indicators.OnCollectionChanged;
            indicators.Populate();
        }

        static void Refresh(BindableObject bindable, object oldValue, object newValue) => ((CarouselIndicators)bindable).Populate();

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Populate();

        void Populate()
        {
            dots.Children.Clear();
            // The source is counted by enumerating it, so a non-generic IEnumerable works, and a
            // null source gives no dots. For example, three items with Position 1 give three dots
            // with the middle one highlighted.
            int count = ItemsSource?.Cast<object>().Count() ?? 0;
            for (int i = 0; i < count; i++)
            {
                // A corner radius of half the width makes a square dot fully round, such as the
                // default 10 by 10 dot with radius 5.
                var dot = new RoundedBox { WidthRequest = IndicatorWidth, HeightRequest = IndicatorHeight, CornerRadius = IndicatorWidth / 2 };
                // Dynamic resources let the dot colours follow the app's resource dictionary. A
                // Position outside 0 to count-1 leaves every dot Gray30.
                dot.SetDynamicResource(BackgroundColorProperty, i == Position ? "CybenoBlue" : "Gray30");
                dots.Children.Add(dot);
            }
        }
    }
}
