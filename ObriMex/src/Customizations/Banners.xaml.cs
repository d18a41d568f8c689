/*
 * Hosts a banner carousel whose view model is resolved from the dependency container on
 * construction. Each time ItemsSource changes, the handler finds the "carouselContainer" layout in
 * the loaded content and swaps its children for a new CarouselControl built on that same view
 * model.
 */
using System.Collections.Generic;
using System.Linq;
using ObriMex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Customizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Banners : ContentView
    {
        public Banners() {
            InitializeComponent();
            // This instance is the one later passed to each CarouselControl, so the carousel works
            // on this view's model.
            BindingContext = DependencyContainer.Resolve<ViewModels.BannersViewModel>();
        }

        public IEnumerable<object> ItemsSource {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(propertyName: "ItemsSource",
                                   returnType: typeof(IEnumerable<object>),
                                   declaringType: typeof(Banners),
                                   defaultValue: null,
                                   defaultBindingMode: BindingMode.OneWay,
                                   propertyChanged: OnItemsSourcePropertyChanged);

        private static void OnItemsSourcePropertyChanged(BindableObject bindable,
                                               object oldValue, object newValue) {
            if (!(bindable is Banners banners))
                return;

            // A null source, or content not yet loaded, leaves the current carousel untouched.
            if ((banners.Content != null)  && (newValue != null))
            {
                if ((newValue is IEnumerable<Banner> items))
                {
                    // Rebuilds only if the source is IEnumerable<Banner> and its first item has a
                    // non-blank ImageUrl; an empty sequence yields null here and is skipped.
                    if (!string.IsNullOrWhiteSpace(items.FirstOrDefault()?.ImageUrl))
                    {
                        var carouselContainer = banners.Content.
                        FindByName<StackLayout>(name: "carouselContainer");

                        if (carouselContainer != null) {
                            // Clearing first keeps a single carousel in the container when
                            // ItemsSource is assigned repeatedly.
                            carouselContainer.Children.Clear();
                            carouselContainer.Children.Add(
                                    new CarouselControl(banners.BindingContext as ViewModels.BannersViewModel));
                        }
                    }
                }
            }
        }
    }
}
