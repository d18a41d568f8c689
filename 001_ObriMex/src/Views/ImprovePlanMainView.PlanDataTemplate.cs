using Xamarin.Forms;
using ObriMex.Customizations;

namespace ObriMex.Views
{
	public partial class ImprovePlanMainView : ContentPage
	{
		private sealed partial class PlanDataTemplate
		{
			internal object[] parentValues;
			internal object root;

			// The card styles live in the page's Resources (set by InitializeComponent), so they
			// are read through the page, which falls back to the application's resources.
			private object Resource(string key) => ((ImprovePlanMainView)root).FindStaticResource(key);

			/// <summary>
			/// Builds one plan card in code. Every element gets the same namescope, so the names
			/// registered below resolve only within this card instance.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var namescope = new global::Xamarin.Forms.Internals.NameScope ();
				var __templateRoot = new ContentBox { Style=(global::Xamarin.Forms.Style)(Resource("OptionBox1")),Margin=new global::Xamarin.Forms.Thickness(16, 0, 16, 16), };
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (__templateRoot, namescope);
				Label label;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label = new global::Xamarin.Forms.Label (), namescope);
				label.Style = (global::Xamarin.Forms.Style)(Resource("OptionTitle1"));
				__templateRoot.Children.Add (label);
				Grid grid;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (grid = new global::Xamarin.Forms.Grid (), namescope);
				grid.RowSpacing = (double)0;
				grid.ColumnSpacing=(double)0;
				grid.BackgroundColor=global::Xamarin.Forms.Color.White;
				var __rowDef0 = new global::Xamarin.Forms.RowDefinition ();
				// The first row is fixed at 160 so the banner image and the plan name layered over
				// it share one band, and the height stays the same whatever the bound text.
				__rowDef0.Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("160");
				grid.RowDefinitions.Add (__rowDef0);
				var __rowDef1 = new global::Xamarin.Forms.RowDefinition ();
				__rowDef1.Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("Auto");
				grid.RowDefinitions.Add (__rowDef1);
				var __columnDef0 = new global::Xamarin.Forms.ColumnDefinition ();
				__columnDef0.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("*");
				grid.ColumnDefinitions.Add (__columnDef0);
				Image image;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (image = new global::Xamarin.Forms.Image (), namescope);
				// The banner image and the title stack below both go in row 0; the image is added
				// first, so the title is drawn over it.
				image.SetValue (global::Xamarin.Forms.Grid.RowProperty, 0);
				image.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter ().ConvertFromInvariantString ("imgMejoraTuPlanFondo.png");
				image.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				image.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				// AspectFill fills the 160-high row and crops overflow instead of letterboxing.
				image.Aspect = global::Xamarin.Forms.Aspect.AspectFill;
				grid.Children.Add (image);
				StackLayout stackLayout;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (stackLayout = new global::Xamarin.Forms.StackLayout (), namescope);
				stackLayout.SetValue (global::Xamarin.Forms.Grid.RowProperty, 0);
				// The title stack sits 16 from the top of the banner and 32 from each side, so a
				// long plan name wraps inside the image.
				stackLayout.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (32, 16, 32, 0));
				Label label1;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label1 = new global::Xamarin.Forms.Label (), namescope);
				label1.VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Start");
				label1.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Center");
				label1.Style = (global::Xamarin.Forms.Style)(Resource("PlanTitle"));
				// Binds FormattedText, not Text, so the source property "Name" must supply
				// something that can be set as formatted text.
				label1.SetBinding (global::Xamarin.Forms.Label.FormattedTextProperty, "Name");
				stackLayout.Children.Add (label1);
				grid.Children.Add (stackLayout);
				StackLayout stackLayout1;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (stackLayout1 = new global::Xamarin.Forms.StackLayout (), namescope);
				stackLayout1.SetValue (global::Xamarin.Forms.Grid.RowProperty, 1);
				stackLayout1.SetValue (global::Xamarin.Forms.StackLayout.SpacingProperty, (double)0);
				StackLayout stackLayout2;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (stackLayout2 = new global::Xamarin.Forms.StackLayout (), namescope);
				// The negative top margin of -32 pulls the benefits block up over the banner row;
				// removing it leaves a 32-unit gap under the image.
				stackLayout2.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (16, -32, 16, 16));
				stackLayout2.SetValue (global::Xamarin.Forms.StackLayout.SpacingProperty, (double)0);
				Label label2;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label2 = new global::Xamarin.Forms.Label (), namescope);
				label2.SetValue (global::Xamarin.Forms.Label.TextProperty, "BENEFICIOS");
				label2.SetValue (global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
				label2.Style = (global::Xamarin.Forms.Style)(Resource("HighlightedText"));
				label2.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (0, 0, 0, 12));
				label2.TextColor = (global::Xamarin.Forms.Color)(Resource("CybenoBlue"));
				label2.SetValue (global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter ().ConvertFromInvariantString ("14"));
				label2.FontFamily = (OnPlatform<string>)Resource("AppFontBold");
				stackLayout2.Children.Add (label2);
				StackLayout stackLayout3;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (stackLayout3 = new global::Xamarin.Forms.StackLayout (), namescope);
				stackLayout3.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				Label label3;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label3 = new global::Xamarin.Forms.Label (), namescope);
				// Both benefit lines bind FormattedText, so FirstBenefitDescription and
				// SecondBenefitDescription need to be formatted-text values as well.
				label3.SetBinding (global::Xamarin.Forms.Label.FormattedTextProperty, "FirstBenefitDescription");
				label3.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Start");
				label3.TextColor = (global::Xamarin.Forms.Color)(Resource("CybenoDarkBlue"));
				stackLayout3.Children.Add (label3);
				Label label4;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label4 = new global::Xamarin.Forms.Label (), namescope);
				label4.SetBinding (global::Xamarin.Forms.Label.FormattedTextProperty, "SecondBenefitDescription");
				label4.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Start");
				label4.TextColor = (global::Xamarin.Forms.Color)(Resource("CybenoDarkBlue"));
				// The -14 top margin tightens the gap between the two benefit lines; with
				// stackLayout3 at default spacing the second line would otherwise sit lower.
				label4.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (0, -14, 0, 0));
				stackLayout3.Children.Add (label4);
				stackLayout2.Children.Add (stackLayout3);
				stackLayout1.Children.Add (stackLayout2);
				StackLayout stackLayout4;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (stackLayout4 = new global::Xamarin.Forms.StackLayout (), namescope);
				stackLayout4.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				stackLayout4.SetValue (global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
				stackLayout4.SetValue (global::Xamarin.Forms.StackLayout.SpacingProperty, (double)8);
				Grid grid1;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (grid1 = new global::Xamarin.Forms.Grid (), namescope);
				((global::Xamarin.Forms.Internals.INameScope)namescope).RegisterName ("gridView", grid1);
				// StyleId is only filled in when still null, so a value already set is kept and
				// the registered name is just the fallback.
				if (grid1.StyleId == null)
					grid1.StyleId = "gridView";
				grid1.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
				grid1.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
				// Keeps the benefits area at least 150 high even while the bound image has not
				// loaded yet, so the content below does not jump.
				grid1.SetValue (global::Xamarin.Forms.VisualElement.MinimumHeightRequestProperty, (double)150);
				Image image1;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (image1 = new global::Xamarin.Forms.Image (), namescope);
				((global::Xamarin.Forms.Internals.INameScope)namescope).RegisterName ("imageView", image1);
				if (image1.StyleId == null)
					image1.StyleId = "imageView";
				image1.Style = (global::Xamarin.Forms.Style)(Resource("BenefitsStyle"));
				// The fixed width of 208 is applied after the BenefitsStyle assignment; a width
				// set by that style is replaced by this value.
				image1.SetValue (global::Xamarin.Forms.VisualElement.WidthRequestProperty, (double)208);
				image1.SetBinding (global::Xamarin.Forms.Image.SourceProperty, "Benefits");
				grid1.Children.Add (image1);
				stackLayout4.Children.Add (grid1);
				stackLayout1.Children.Add (stackLayout4);
				BoxView boxView;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (boxView = new global::Xamarin.Forms.BoxView (), namescope);
				boxView.Style = (global::Xamarin.Forms.Style)(Resource("Separator"));
				stackLayout1.Children.Add (boxView);
				StackLayout stackLayout5;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (stackLayout5 = new global::Xamarin.Forms.StackLayout (), namescope);
				stackLayout5.SetValue (global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
				stackLayout5.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (0, 8, 0, 8));
				stackLayout5.SetValue (global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
				Label label5;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label5 = new global::Xamarin.Forms.Label (), namescope);
				label5.Style = (global::Xamarin.Forms.Style)(Resource("PlanPrice"));
				// The "money" converter runs first, then "${0}" puts a dollar sign in front of its
				// result. For example, a converter output of 199.00 shows as $199.00. If the
				// resource is missing or is not an IValueConverter, the "as" cast yields null and
				// the raw Price is formatted instead.
				label5.SetBinding (global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding ("Price", converter: Resource("money") as global::Xamarin.Forms.IValueConverter, stringFormat: "${0}"));
				stackLayout5.Children.Add (label5);
				Label label6;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label6 = new global::Xamarin.Forms.Label (), namescope);
				// This label gets no binding here, so its text comes only from the PlanTaxes
				// style.
				label6.Style = (global::Xamarin.Forms.Style)(Resource("PlanTaxes"));
				stackLayout5.Children.Add (label6);
				stackLayout1.Children.Add (stackLayout5);
				RoundedButton roundedButton;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (roundedButton = new RoundedButton (), namescope);
				// The offer button's text and behavior come only from the Offer style; nothing is
				// wired up in this method.
				roundedButton.Style = (global::Xamarin.Forms.Style)(Resource("Offer"));
				stackLayout1.Children.Add (roundedButton);
				grid.Children.Add (stackLayout1);
				// The grid is added after the title label, so the card shows the title above the
				// banner and body.
				__templateRoot.Children.Add (grid);
				return __templateRoot;
			}
		}
	}
}
