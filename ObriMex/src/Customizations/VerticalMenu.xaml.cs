/*
 * Shows a menu that swaps a loading indicator for a Repeater of menu items once an ItemsSource
 * collection is bound. The constructor starts with the indicator shown and the repeater hidden.
 * OnItemsSourcePropertyChanged reverses that when a collection arrives, and restores it when the
 * value becomes null or anything else. The shown code never reads IsBusy.
 */
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObriMex.Models;
using MenuItem = ObriMex.Models.MenuItem;

namespace ObriMex.Customizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerticalMenu : StackLayout
    {
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(propertyName: nameof(IsBusy), returnType: typeof(bool), declaringType: typeof(VerticalMenu), defaultValue: true, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(propertyName: nameof(ItemsSource), returnType: typeof(ObservableCollection<MenuItem>), declaringType: typeof(VerticalMenu), defaultValue: null, propertyChanged: OnItemsSourcePropertyChanged, defaultBindingMode: BindingMode.OneWay);

        public ObservableCollection<MenuItem> ItemsSource { get { return (ObservableCollection<MenuItem>)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public bool IsBusy { get { return (bool)GetValue(IsBusyProperty); } set { SetValue(IsBusyProperty, value); } }
        /// <summary>
        /// Runs on every ItemsSource change, including being set to null, so the indicator comes
        /// back whenever the collection is removed.
        /// </summary>
        static void OnItemsSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is VerticalMenu verticalMenu)
            {
                Repeater repeater = verticalMenu.repeater;
                StackLayout activityIndicatorContainer = verticalMenu.activityIndicatorContainer;

                if (newValue is ObservableCollection<MenuItem> menuOptions && newValue != null)
                {
                    repeater.ItemsSource = menuOptions;
                    activityIndicatorContainer.IsVisible = false;
                    repeater.IsVisible = true;
                }
                else
                {
                    repeater.IsVisible = false;
                    activityIndicatorContainer.IsVisible = true;
                }
            }
        }

        public VerticalMenu()
        {
            InitializeComponent();

            // Sets the same state as the null branch above, since Xamarin.Forms does not raise
            // propertyChanged for the default null value.
            activityIndicatorContainer.IsVisible = true;
            repeater.IsVisible = false;
        }
    }
}
