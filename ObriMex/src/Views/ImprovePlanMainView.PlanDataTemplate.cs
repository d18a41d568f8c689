/*
 * Builds, in code, the view tree for one plan card on ImprovePlanMainView. The root is a
 * ContentBox holding a title label and a two-row grid. The top row lays the bound plan name over a
 * background image. The bottom row stacks the benefits text, a benefits image, a separator, a
 * price row and an offer button. Every element joins one NameScope created per call, styles and
 * colors are read through the page held in root, and the bindings resolve against the
 * BindingContext the card inherits.
 */
using Xamarin.Forms;
using ObriMex.Customizations;

namespace ObriMex.Views
{
	public partial class ImprovePlanMainView : ContentPage
	{
		private sealed partial class PlanDataTemplate
		{
			internal object[] parentValues;
			/// <summary>
			/// Must hold the ImprovePlanMainView before LoadDataTemplate runs, because Resource
			/// casts it to that type and any other object makes the cast throw.
			/// </summary>
			internal object root;

			// The card styles live in the page's Resources (set by InitializeComponent), so they
			// are read through the page, which falls back to the application's resources.
			private object Resource(string key) => ((ImprovePlanMainView)root).FindStaticResource(key);

			/// <summary>
			/// Builds a complete new card on every call and returns its ContentBox root as object,
			/// so each item gets its own elements and its own name scope.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// A fresh scope per call lets every card register the same names, gridView and
				// imageView, without a duplicate-name clash between cards.
				var namescope = new global::Xamarin.Forms.Internals.NameScope ();
				var __templateRoot = new ContentBox { Style=(global::Xamarin.Forms.Style)(Resource("OptionBox1")),Margin=new global::Xamarin.Forms.Thickness(16, 0, 16, 16), };
				// Setting the scope on the root, and then on each child as it is created, lets
				// names registered below resolve from anywhere inside this one card.
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (__templateRoot, namescope);
				Label label;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (label = new global::Xamarin.Forms.Label (), namescope);
				label.Style = (global::Xamarin.Forms.Style)(Resource("OptionTitle1"));
				__templateRoot.Children.Add (label);
				Grid grid;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (grid = new global::Xamarin.Forms.Grid (), namescope);
				// Zero row and column spacing makes the 160-unit image row and the body row touch
				// with no gap.
				grid.RowSpacing = (double)0;
				grid.ColumnSpacing=(double)0;
				grid.BackgroundColor=global::Xamarin.Forms.Color.White;
				var __rowDef0 = new global::Xamarin.Forms.RowDefinition ();
				// The first row is a fixed 160 units and the second is Auto, so the card grows
				// with the body content below the image.
				__rowDef0.Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("160");
				grid.RowDefinitions.Add (__rowDef0);
				var __rowDef1 = new global::Xamarin.Forms.RowDefinition ();
				__rowDef1.Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("Auto");
				grid.RowDefinitions.Add (__rowDef1);
				var __columnDef0 = new global::Xamarin.Forms.ColumnDefinition ();
				// One star column, so every child spans the full card width.
				__columnDef0.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("*");
				grid.ColumnDefinitions.Add (__columnDef0);
				Image image;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (image = new global::Xamarin.Forms.Image (), namescope);
				// Both the image and the name stack sit in row 0. The stack is added later, so the
				// Grid draws the plan name over the image.
				image.SetValue (global::Xamarin.Forms.Grid.RowProperty, 0);
				image.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter ().ConvertFromInvariantString ("imgMejoraTuPlanFondo.png");
				image.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				image.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				// AspectFill scales the image to cover the whole 160-unit row and crops whatever
				// overflows.
				image.Aspect = global::Xamarin.Forms.Aspect.AspectFill;
				grid.Children.Add (image);
				StackLayout stackLayout;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (stackLayout = new global::Xamarin.Forms.StackLayout (), namescope);
				stackLayout.SetValue (global::Xamarin.Forms.Grid.RowProperty, 0);
				// A margin of 32 units on each side and 16 on top insets the plan name from the
				// edges of the image.
				stackLayout.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (32, 16, 32, 0));
				Label planNameLabel;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (planNameLabel = new global::Xamarin.Forms.Label (), namescope);
				planNameLabel.VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Start");
				planNameLabel.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Center");
				planNameLabel.Style = (global::Xamarin.Forms.Style)(Resource("PlanTitle"));
				// Binding FormattedTextProperty rather than Text means the bound Name value is
				// used as a FormattedString, which can carry spans with their own styling.
				planNameLabel.SetBinding (global::Xamarin.Forms.Label.FormattedTextProperty, "Name");
				stackLayout.Children.Add (planNameLabel);
				grid.Children.Add (stackLayout);
				StackLayout bodyStack;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (bodyStack = new global::Xamarin.Forms.StackLayout (), namescope);
				bodyStack.SetValue (global::Xamarin.Forms.Grid.RowProperty, 1);
				bodyStack.SetValue (global::Xamarin.Forms.StackLayout.SpacingProperty, (double)0);
				StackLayout benefitsStack;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (benefitsStack = new global::Xamarin.Forms.StackLayout (), namescope);
				// The top margin of -32 places the benefits block 32 units above the top of the
				// body stack, over the lower edge of the image row.
				benefitsStack.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (16, -32, 16, 16));
				benefitsStack.SetValue (global::Xamarin.Forms.StackLayout.SpacingProperty, (double)0);
				Label benefitsTitleLabel;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (benefitsTitleLabel = new global::Xamarin.Forms.Label (), namescope);
				// The heading text is fixed here and not bound, so it is the same on every card.
				benefitsTitleLabel.SetValue (global::Xamarin.Forms.Label.TextProperty, "BENEFICIOS");
				benefitsTitleLabel.SetValue (global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
				benefitsTitleLabel.Style = (global::Xamarin.Forms.Style)(Resource("HighlightedText"));
				benefitsTitleLabel.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (0, 0, 0, 12));
				// TextColor, FontSize and FontFamily are set after Style, and local values outrank
				// style setters, so these three win over anything in HighlightedText.
				benefitsTitleLabel.TextColor = (global::Xamarin.Forms.Color)(Resource("CybenoBlue"));
				benefitsTitleLabel.SetValue (global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter ().ConvertFromInvariantString ("14"));
				// The resource must be an OnPlatform<string>, otherwise this cast throws; the
				// platform-specific string is then taken implicitly.
				benefitsTitleLabel.FontFamily = (OnPlatform<string>)Resource("AppFontBold");
				benefitsStack.Children.Add (benefitsTitleLabel);
				StackLayout benefitLinesStack;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (benefitLinesStack = new global::Xamarin.Forms.StackLayout (), namescope);
				// The lines stack is centered while each label aligns Start, so the two benefit
				// lines stay left-aligned to each other as a centered block.
				benefitLinesStack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				Label firstBenefitLabel;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (firstBenefitLabel = new global::Xamarin.Forms.Label (), namescope);
				// Like the plan name, each benefit line binds FormattedText and so can carry
				// styled spans.
				firstBenefitLabel.SetBinding (global::Xamarin.Forms.Label.FormattedTextProperty, "FirstBenefitDescription");
				firstBenefitLabel.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Start");
				firstBenefitLabel.TextColor = (global::Xamarin.Forms.Color)(Resource("CybenoDarkBlue"));
				benefitLinesStack.Children.Add (firstBenefitLabel);
				Label secondBenefitLabel;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (secondBenefitLabel = new global::Xamarin.Forms.Label (), namescope);
				secondBenefitLabel.SetBinding (global::Xamarin.Forms.Label.FormattedTextProperty, "SecondBenefitDescription");
				secondBenefitLabel.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter ().ConvertFromInvariantString ("Start");
				secondBenefitLabel.TextColor = (global::Xamarin.Forms.Color)(Resource("CybenoDarkBlue"));
				// The -14 top margin tightens the gap between the two benefit lines; with
				// benefitLinesStack at default spacing the second line would otherwise sit lower.
				secondBenefitLabel.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (0, -14, 0, 0));
				benefitLinesStack.Children.Add (secondBenefitLabel);
				benefitsStack.Children.Add (benefitLinesStack);
				bodyStack.Children.Add (benefitsStack);
				StackLayout benefitsImageRow;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (benefitsImageRow = new global::Xamarin.Forms.StackLayout (), namescope);
				benefitsImageRow.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				benefitsImageRow.SetValue (global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
				benefitsImageRow.SetValue (global::Xamarin.Forms.StackLayout.SpacingProperty, (double)8);
				Grid benefitsImageGrid;
				// Registered as gridView in this card's scope, so it can be found by name from
				// within the card.
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (benefitsImageGrid = new global::Xamarin.Forms.Grid (), namescope);
				((global::Xamarin.Forms.Internals.INameScope)namescope).RegisterName ("gridView", benefitsImageGrid);
				// StyleId is given the registered name only when it is unset, so a value already
				// present is kept.
				if (benefitsImageGrid.StyleId == null)
					benefitsImageGrid.StyleId = "gridView";
				benefitsImageGrid.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
				benefitsImageGrid.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
				// A minimum height request of 150 reserves vertical room for the benefits image.
				benefitsImageGrid.SetValue (global::Xamarin.Forms.VisualElement.MinimumHeightRequestProperty, (double)150);
				Image benefitsImage;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (benefitsImage = new global::Xamarin.Forms.Image (), namescope);
				((global::Xamarin.Forms.Internals.INameScope)namescope).RegisterName ("imageView", benefitsImage);
				if (benefitsImage.StyleId == null)
					benefitsImage.StyleId = "imageView";
				benefitsImage.Style = (global::Xamarin.Forms.Style)(Resource("BenefitsStyle"));
				// A width request of 208 set after Style overrides any width that BenefitsStyle
				// sets.
				benefitsImage.SetValue (global::Xamarin.Forms.VisualElement.WidthRequestProperty, (double)208);
				// The image source comes from the item's Benefits property.
				benefitsImage.SetBinding (global::Xamarin.Forms.Image.SourceProperty, "Benefits");
				benefitsImageGrid.Children.Add (benefitsImage);
				benefitsImageRow.Children.Add (benefitsImageGrid);
				bodyStack.Children.Add (benefitsImageRow);
				BoxView boxView;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (boxView = new global::Xamarin.Forms.BoxView (), namescope);
				// The separator's look comes entirely from the Separator style.
				boxView.Style = (global::Xamarin.Forms.Style)(Resource("Separator"));
				bodyStack.Children.Add (boxView);
				StackLayout priceRow;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (priceRow = new global::Xamarin.Forms.StackLayout (), namescope);
				priceRow.SetValue (global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
				priceRow.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (0, 8, 0, 8));
				// CenterAndExpand centers the price and the taxes label together as one horizontal
				// group.
				priceRow.SetValue (global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
				Label priceLabel;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (priceLabel = new global::Xamarin.Forms.Label (), namescope);
				priceLabel.Style = (global::Xamarin.Forms.Style)(Resource("PlanPrice"));
				// Price first passes through the money converter, and its result is then formatted
				// with "${0}". For example, a converter result of 199.00 shows as $199.00. If the
				// money resource is not an IValueConverter, the as-cast yields null and no
				// converter is used.
				priceLabel.SetBinding (global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding ("Price", converter: Resource("money") as global::Xamarin.Forms.IValueConverter, stringFormat: "${0}"));
				priceRow.Children.Add (priceLabel);
				Label taxesLabel;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (taxesLabel = new global::Xamarin.Forms.Label (), namescope);
				// Only a style is set on this label; no binding or text is set here.
				taxesLabel.Style = (global::Xamarin.Forms.Style)(Resource("PlanTaxes"));
				priceRow.Children.Add (taxesLabel);
				bodyStack.Children.Add (priceRow);
				RoundedButton roundedButton;
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (roundedButton = new RoundedButton (), namescope);
				// The button's appearance comes from the Offer style.
				roundedButton.Style = (global::Xamarin.Forms.Style)(Resource("Offer"));
				bodyStack.Children.Add (roundedButton);
				// The body stack was placed in row 1 earlier, so adding it last keeps it below the
				// image row.
				grid.Children.Add (bodyStack);
				// The grid follows the title label inside the ContentBox.
				__templateRoot.Children.Add (grid);
				// The finished card root is returned to the caller; the name scope stays attached
				// to it.
				return __templateRoot;
			}
		}
	}
}
