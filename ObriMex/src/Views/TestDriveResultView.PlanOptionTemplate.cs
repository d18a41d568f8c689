/*
 * Builds the item template for a plan option: a styled box with a title label above a blue grid,
 * in which an image and a stack of plan details share one cell. Styles, the color and the money
 * converter are looked up by key. Name, Description and Price bind to the item, while the title,
 * image, taxes label and offer button get only styles.
 */
using Xamarin.Forms;
using ObriMex.Customizations;

namespace ObriMex.Views
{
    public partial class TestDriveResultView : ContentPage
    {
		private object FindResource (string key)
		{
			// Keys in the page's own resources take precedence; otherwise the application
			// dictionary's indexer throws if the key is missing there too.
			if (Resources != null && Resources.TryGetValue (key, out var value))
				return value;
			return Application.Current.Resources[key];
		}

		private DataTemplate CreatePlanOptionTemplate ()
		{
			// The factory runs once per realized item, so each item gets its own control tree.
			return new DataTemplate (() =>
			{
				var box = new ContentBox ();
				box.Style = (Style)FindResource ("OptionBox1");

				var title = new Label ();
				title.Style = (Style)FindResource ("OptionTitle1");
				box.Children.Add (title);

				var panel = new Grid ();
				panel.BackgroundColor = (Color)FindResource ("CybenoBlue");
				panel.Padding = new Thickness (0, 16, 0, 0);

				var image = new Image ();
				Grid.SetRow (image, 0);
				image.Style = (Style)FindResource ("OptionImage1");
				panel.Children.Add (image);

				var planData = new StackLayout ();
				// Row 0 is shared with the image, so the details are drawn over it.
				Grid.SetRow (planData, 0);
				planData.Style = (Style)FindResource ("PlanDataContainer");
				planData.Spacing = 0;

				var planName = new Label ();
				planName.Style = (Style)FindResource ("PlanTitle");
				planName.SetBinding (Label.FormattedTextProperty, new Binding ("Name"));
				planData.Children.Add (planName);

				var planDescription = new Label ();
				planDescription.Style = (Style)FindResource ("PlanDescription");
				planDescription.SetBinding (Label.FormattedTextProperty, new Binding ("Description"));
				planData.Children.Add (planDescription);

				var priceRow = new StackLayout ();
				priceRow.Orientation = StackOrientation.Horizontal;
				priceRow.Spacing = 4;
				priceRow.Margin = new Thickness (0, 20, 0, 0);

				var price = new Label ();
				price.Style = (Style)FindResource ("PlanPrice");
				// The converter runs before the format, so a converted 12.50 displays as "$12.50".
				price.SetBinding (Label.TextProperty, new Binding ("Price", converter: (IValueConverter)FindResource ("money"), stringFormat: "${0}"));
				priceRow.Children.Add (price);

				var taxes = new Label ();
				taxes.Style = (Style)FindResource ("PlanTaxes");
				priceRow.Children.Add (taxes);

				planData.Children.Add (priceRow);

				var offer = new RoundedButton ();
				offer.Style = (Style)FindResource ("Offer");
				planData.Children.Add (offer);

				panel.Children.Add (planData);
				box.Children.Add (panel);

				return box;
			});
		}
	}
}
