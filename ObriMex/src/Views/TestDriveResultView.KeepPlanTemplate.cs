/*
 * Builds a Xamarin.Forms data template for a plan option card: a title label above a colored grid
 * that holds an image and a stack with the item's description and name. Every style and color is
 * looked up by key through GetResource, which checks the page's resources before the
 * application's.
 */
using ObriMex.Customizations;
using Xamarin.Forms;

namespace ObriMex.Views
{
    public partial class TestDriveResultView : ContentPage
    {
        private DataTemplate CreateKeepPlanTemplate()
        {
            // The factory runs each time the template is applied, so every item gets its own new
            // views.
            return new DataTemplate(() =>
            {
                var box = new ContentBox();
                box.Style = GetResource<Style>("OptionBox1");

                var title = new Label();
                title.Style = GetResource<Style>("OptionTitle1");
                box.Children.Add(title);

                var grid = new Grid();
                grid.BackgroundColor = GetResource<Color>("CybenoBlue");
                grid.Padding = new Thickness(0, 16, 0, 0);

                var image = new Image();
                Grid.SetRow(image, 0);
                image.Style = GetResource<Style>("OptionImage3");
                grid.Children.Add(image);

                var planData = new StackLayout();
                planData.Style = GetResource<Style>("PlanDataContainer");
                // Sharing row 0 with the image puts both in one cell, with planData drawn over it.
                Grid.SetRow(planData, 0);
                planData.Spacing = 16;

                var description = new Label();
                description.Style = GetResource<Style>("KeepPlanDescription");
                // These bindings read the KeepPlan and Name properties of the item the template
                // shows.
                description.SetBinding(Label.FormattedTextProperty, "KeepPlan");
                planData.Children.Add(description);

                var nameContainer = new StackLayout
                {
                    WidthRequest = 120,
                    HorizontalOptions = LayoutOptions.Start,
                    Spacing = 0,
                    Margin = new Thickness(0, 0, 0, 24)
                };

                var name = new Label();
                name.Style = GetResource<Style>("PlanTitle");
                name.SetBinding(Label.FormattedTextProperty, "Name");
                nameContainer.Children.Add(name);

                planData.Children.Add(nameContainer);
                grid.Children.Add(planData);
                box.Children.Add(grid);

                return box;
            });
        }

        private T GetResource<T>(string key)
        {
            // A page-level entry wins over an application-level one with the same key. A key found
            // in neither makes the indexer throw, and a value of another type makes the cast
            // throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            return (T)Application.Current.Resources[key];
        }
    }
}
