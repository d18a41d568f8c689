/*
 * Builds the test drive results page in code. It fills the page's resource dictionary with two
 * merged dictionaries, value converters, styles and three item templates, then builds the view
 * tree and binds it to the page's binding context. Most styles are held in locals and assigned
 * straight to views, while inherited styles and templates find entries later by key, so each entry
 * must be registered before anything that relies on it. FindStaticResource resolves a key against
 * the page's resources first and the application's second, and throws when neither has it. Boolean
 * bindings such as IsBusyAvg, IsBusy, ResultsAvailable and the plan change flags decide which
 * sections are visible.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using ObriMex.Customizations;
 
namespace ObriMex.Views
{
    public partial class TestDriveResultView
    {
		/// <summary>
		/// Every lookup here happens at once. If a key is missing from both dictionaries,
		/// KeyNotFoundException stops the method partway, and the page keeps the resources
		/// registered so far but never gets its Content.
		/// </summary>
		private void InitializeComponent ()
		{
			var resources = new ResourceDictionary ();
			// Resources is assigned before the first FindStaticResource call, because that helper
			// reads Resources. The merged dictionaries added next take part in those lookups,
			// since ResourceDictionary.TryGetValue also searches merged dictionaries.
			Resources = resources;
			resources.MergedDictionaries.Add (new global::ObriMex.Resources.ContentPageResources ());
			resources.MergedDictionaries.Add (new global::ObriMex.Resources.RoundedButtonResources ());

			// Each converter is created once and shared. The same instance is registered under a
			// key and also passed directly to the bindings further down, for example notConverter
			// for IsBusyAvg and IsBusy.
			var notConverter = new BooleanNegationConverter ();
			resources.Add ("not", notConverter);
			var dateConverter = new DateToStringConverter ();
			resources.Add ("date", dateConverter);
			var unitConverter = new BytesToDataUnitConverter ();
			resources.Add ("unit", unitConverter);
			// The amount in the same scale that "unit" picks: whole MB below 1024 MB, GB above.
			var readableConverter = new BytesToReadableConverter ();
			resources.Add ("readable", readableConverter);
			// Prices are formatted with no decimal digits.
			resources.Add ("money", new NumberToStringConverter { DecimalDigits = 0 });

			// Outer card style. Colors are copied from the resource lookups at this moment, so
			// later changes to the "White" or "Gray30" entries do not reach this style.
			var containerBox = new Style (typeof (ContentBox));
			containerBox.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource ("White") });
			containerBox.Setters.Add (new Setter { Property = ContentBox.ShadowColorProperty, Value = FindStaticResource ("Gray30") });
			containerBox.Setters.Add (new Setter { Property = ContentBox.IconProperty, Value = "icTestdrive.png" });
			containerBox.Setters.Add (new Setter { Property = ContentBox.TitleProperty, Value = "TEST DRIVE" });
			containerBox.Setters.Add (new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.StartAndExpand });
			// The corner radius depends on the platform: 4 on iOS and 8 on Android. OptionBox and
			// InfoBox build the same pair again as separate OnPlatform instances, so changing one
			// of them leaves the others unchanged.
			var containerCornerRadius = new OnPlatform<float> ();
			containerCornerRadius.Platforms.Add (new On { Platform = new List<string> { "iOS" }, Value = "4" });
			containerCornerRadius.Platforms.Add (new On { Platform = new List<string> { "Android" }, Value = "8" });
			containerBox.Setters.Add (new Setter { Property = ContentBox.CornerRadiusProperty, Value = containerCornerRadius });
			resources.Add ("ContainerBox", containerBox);

			// BaseResourceKey makes the style inherit from whatever "MainTitle" resolves to when
			// the style is applied, not at this line. The base can therefore come from a merged or
			// application dictionary.
			var testDriveTitle = new Style (typeof (Label)) { BaseResourceKey = "MainTitle" };
			testDriveTitle.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("CybenoBlue") });
			testDriveTitle.Setters.Add (new Setter { Property = Label.TextProperty, Value = "Tus resultados" });
			resources.Add ("TestDriveTitle", testDriveTitle);

			// Sized to fill the 64-high average grid: a height request of 48 plus a margin of 8
			// above and 8 below gives 64. The horizontal margin is 0.
			var verticalSeparator = new Style (typeof (BoxView));
			verticalSeparator.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource ("Gray30") });
			verticalSeparator.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			verticalSeparator.Setters.Add (new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			verticalSeparator.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (0, 8) });
			verticalSeparator.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 48d });
			resources.Add ("VerticalSeparator", verticalSeparator);

			// The sentence is fixed in the style, so every label using AvgDescription shows the
			// same text. It is right-aligned and capped at a width request of 150 so it sits
			// against the separator.
			var avgDescription = new Style (typeof (Label));
			avgDescription.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.End });
			avgDescription.Setters.Add (new Setter { Property = Label.TextProperty, Value = "Tu promedio mensual de consumo fue" });
			avgDescription.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
			avgDescription.Setters.Add (new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			avgDescription.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 150d });
			resources.Add ("AvgDescription", avgDescription);

			// Lays out the figure and its unit side by side with no padding. The stack that uses
			// it sets its own spacing of 2.
			var avgDataContainer = new Style (typeof (StackLayout));
			avgDataContainer.Setters.Add (new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness (0) });
			avgDataContainer.Setters.Add (new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Horizontal });
			resources.Add ("AvgDataContainer", avgDataContainer);

			// Inherits "MainTitle" like the page title but overrides its color, its font size (25)
			// and its alignment. Both the amount label and the unit label use it, so they look
			// alike.
			var avgData = new Style (typeof (Label)) { BaseResourceKey = "MainTitle" };
			avgData.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("CybenoDarkBlue") });
			avgData.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 25d });
			avgData.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			resources.Add ("AvgData", avgData);

			var keepPlanDescription = new Style (typeof (Label));
			keepPlanDescription.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("White") });
			keepPlanDescription.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			resources.Add ("KeepPlanDescription", keepPlanDescription);

			// Shared base for the plan cards. OptionBox1 and OptionBox2 derive from it by key and
			// add only a background color, so changes here affect both. The header is hidden and
			// the horizontal margin is 16.
			var optionBox = new Style (typeof (ContentBox));
			optionBox.Setters.Add (new Setter { Property = ContentBox.ShadowColorProperty, Value = FindStaticResource ("Gray30") });
			optionBox.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			optionBox.Setters.Add (new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.StartAndExpand });
			optionBox.Setters.Add (new Setter { Property = ContentBox.IsHeaderVisibleProperty, Value = false });
			optionBox.Setters.Add (new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness (0) });
			optionBox.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (16, 0) });
			var optionCornerRadius = new OnPlatform<float> ();
			optionCornerRadius.Platforms.Add (new On { Platform = new List<string> { "iOS" }, Value = "4" });
			optionCornerRadius.Platforms.Add (new On { Platform = new List<string> { "Android" }, Value = "8" });
			optionBox.Setters.Add (new Setter { Property = ContentBox.CornerRadiusProperty, Value = optionCornerRadius });
			resources.Add ("OptionBox", optionBox);

			// Where a derived style sets the same property as its base, the derived setter wins.
			// Here only the background color is added.
			var optionBox1 = new Style (typeof (ContentBox)) { BaseResourceKey = "OptionBox" };
			optionBox1.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex ("#e5f9ff") });
			resources.Add ("OptionBox1", optionBox1);

			var optionBox2 = new Style (typeof (ContentBox)) { BaseResourceKey = "OptionBox" };
			optionBox2.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex ("#e4ffcc") });
			resources.Add ("OptionBox2", optionBox2);

			// Text is a binding, not a literal. The title comes from the binding context of the
			// label that gets this style, such as the plan item shown by a template.
			var optionTitle1 = new Style (typeof (Label)) { BaseResourceKey = "ModuleTitle" };
			optionTitle1.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("CybenoBlue") });
			optionTitle1.Setters.Add (new Setter { Property = Label.TextProperty, Value = new Binding ("Title") });
			optionTitle1.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (8, 8, 8, 0) });
			resources.Add ("OptionTitle1", optionTitle1);

			// Same as OptionTitle1 except for the text color. A change to margin or binding has to
			// be made in both.
			var optionTitle2 = new Style (typeof (Label)) { BaseResourceKey = "ModuleTitle" };
			optionTitle2.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("CybenoGreen") });
			optionTitle2.Setters.Add (new Setter { Property = Label.TextProperty, Value = new Binding ("Title") });
			optionTitle2.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (8, 8, 8, 0) });
			resources.Add ("OptionTitle2", optionTitle2);

			// Base style for the plan images: aspect fill, centered, pushed to the bottom and 235
			// high. The three derived styles add the source.
			var optionImage = new Style (typeof (Image));
			optionImage.Setters.Add (new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFill });
			optionImage.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
			optionImage.Setters.Add (new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.EndAndExpand });
			optionImage.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 235d });
			resources.Add ("OptionImage", optionImage);

			var optionImage1 = new Style (typeof (Image)) { BaseResourceKey = "OptionImage" };
			optionImage1.Setters.Add (new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile ("imgRecomendacion1_extendida.png") });
			resources.Add ("OptionImage1", optionImage1);

			var optionImage2 = new Style (typeof (Image)) { BaseResourceKey = "OptionImage" };
			optionImage2.Setters.Add (new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile ("imgRecomendacion2_extendida.png") });
			resources.Add ("OptionImage2", optionImage2);

			// Overrides two base values: End instead of Center, and a height of 166 instead of
			// 235. The image source is set as well.
			var optionImage3 = new Style (typeof (Image)) { BaseResourceKey = "OptionImage" };
			optionImage3.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
			optionImage3.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 166d });
			optionImage3.Setters.Add (new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile ("imgPlanIdeal.png") });
			resources.Add ("OptionImage3", optionImage3);

			// Fixed width of 170 and a left margin of 24, so the plan text sits at the start of
			// the card.
			var planDataContainer = new Style (typeof (StackLayout));
			planDataContainer.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 170d });
			planDataContainer.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
			planDataContainer.Setters.Add (new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			planDataContainer.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (24, 0, 0, 0) });
			resources.Add ("PlanDataContainer", planDataContainer);

			// Inherits "HighlightedText", which is resolved when the style is applied, and sets
			// white, left-aligned, size 24 on top of it.
			var planTitle = new Style (typeof (Label)) { BaseResourceKey = "HighlightedText" };
			planTitle.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			planTitle.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 24d });
			planTitle.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("White") });
			resources.Add ("PlanTitle", planTitle);

			var planDescription = new Style (typeof (Label));
			planDescription.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("White") });
			planDescription.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			planDescription.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (0, 8, 0, 0) });
			planDescription.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 130d });
			planDescription.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
			resources.Add ("PlanDescription", planDescription);

			// The font family comes from the "AppFontBold" lookup at build time. The height
			// request of 60 matches PlanTaxes, so the two labels have the same height.
			var planPrice = new Style (typeof (Label));
			planPrice.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 36d });
			planPrice.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource ("AppFontBold") });
			planPrice.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 60d });
			resources.Add ("PlanPrice", planPrice);

			// The \n splits the fixed text into two short lines, centered vertically within the
			// same 60-unit height as PlanPrice.
			var planTaxes = new Style (typeof (Label));
			planTaxes.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 10d });
			planTaxes.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			planTaxes.Setters.Add (new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
			planTaxes.Setters.Add (new Setter { Property = Label.TextProperty, Value = "IVA inc.\npor mes" });
			planTaxes.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 60d });
			resources.Add ("PlanTaxes", planTaxes);

			// Derives from "PrimaryRoundedButton". The button command is bound to MoreInfoCommand
			// on whatever binding context the button receives.
			var offer = new Style (typeof (RoundedButton)) { BaseResourceKey = "PrimaryRoundedButton" };
			offer.Setters.Add (new Setter { Property = Button.TextProperty, Value = "Confirmar" });
			offer.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 130d });
			offer.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
			offer.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (0, 0, 0, 24) });
			offer.Setters.Add (new Setter { Property = Button.TextProperty, Value = "Ver oferta" });
			offer.Setters.Add (new Setter { Property = Button.CommandProperty, Value = new Binding ("MoreInfoCommand") });
			resources.Add ("Offer", offer);

			// Shared by the three message boxes at the end of the page: light blue background,
			// padding of 16 on every side, no header, and the same per-platform corner radius pair
			// as the cards.
			var infoBox = new Style (typeof (ContentBox));
			infoBox.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource ("CybenoBlue10") });
			infoBox.Setters.Add (new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness (16) });
			infoBox.Setters.Add (new Setter { Property = ContentBox.IsHeaderVisibleProperty, Value = false });
			infoBox.Setters.Add (new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Vertical });
			infoBox.Setters.Add (new Setter { Property = View.MarginProperty, Value = new Thickness (16, 0) });
			var infoCornerRadius = new OnPlatform<float> ();
			infoCornerRadius.Platforms.Add (new On { Platform = new List<string> { "iOS" }, Value = "4" });
			infoCornerRadius.Platforms.Add (new On { Platform = new List<string> { "Android" }, Value = "8" });
			infoBox.Setters.Add (new Setter { Property = ContentBox.CornerRadiusProperty, Value = infoCornerRadius });
			resources.Add ("InfoBox", infoBox);

			// The plain message line. InfoBoxMessageBold below uses the same color but inherits
			// "HighlightedText" for the title line.
			var infoBoxMessage = new Style (typeof (Label));
			infoBoxMessage.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("CybenoDarkBlue") });
			resources.Add ("InfoBoxMessage", infoBoxMessage);

			var infoBoxMessageBold = new Style (typeof (Label)) { BaseResourceKey = "HighlightedText" };
			infoBoxMessageBold.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = FindStaticResource ("CybenoDarkBlue") });
			resources.Add ("InfoBoxMessageBold", infoBoxMessageBold);

			// Each template's content is built each time the template is used, and looks up the
			// styles registered above through the page (the second one through its loader).
			var firstPlanTemplate = CreatePlanOptionTemplate ();
			resources.Add ("firstPlanTemplate", firstPlanTemplate);

			// Built by hand rather than through a helper. An empty DataTemplate is given a loader
			// whose parentValues hold the template, this dictionary and the page, and whose root
			// is the page.
			var secondPlanTemplate = new DataTemplate ();
			var secondPlanLoader = new SecondPlanDataTemplate ();
			secondPlanLoader.parentValues = new object[] { secondPlanTemplate, resources, this };
			secondPlanLoader.root = this;
			((global::Xamarin.Forms.Internals.IDataTemplate) secondPlanTemplate).LoadTemplate = secondPlanLoader.LoadDataTemplate;
			resources.Add ("secondPlanTemplate", secondPlanTemplate);

			var keepPlanTemplate = CreateKeepPlanTemplate ();
			resources.Add ("keepPlanTemplate", keepPlanTemplate);

			// The repeater hands each plan item to this selector. It holds the three template
			// instances themselves, not their keys, so it has to be created after them.
			var planSelector = new TestDrivePlanTemplateSelector ();
			planSelector.OddTemplate = firstPlanTemplate;
			planSelector.EvenTemplate = secondPlanTemplate;
			planSelector.KeepTemplate = keepPlanTemplate;
			resources.Add ("testDrivePlanSelector", planSelector);

			// Throws during construction if "PageWithHeader" is found in neither the page's
			// resources nor the application's.
			ControlTemplate = (ControlTemplate) FindStaticResource ("PageWithHeader");

			var container = new ContentBox ();
			container.Style = containerBox;

			var scrollView = new NoScrollbarScrollView ();

			// Fills the card and puts 16 units between its sections: title, average, plans, the
			// three message boxes and the due date.
			var mainStack = new StackLayout ();
			mainStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			mainStack.VerticalOptions = LayoutOptions.FillAndExpand;
			mainStack.Spacing = 16;

			var titleLabel = new Label ();
			titleLabel.Style = testDriveTitle;
			mainStack.Children.Add (titleLabel);

			// Three columns. The description takes the remaining width (star), the separator gets
			// a fixed 1 unit, and the figures take only what they need (Auto). The vertical margin
			// of -8 cuts the stack's 16-unit spacing to 8 above and below.
			var averageGrid = new Grid ();
			averageGrid.Margin = new Thickness (16, -8);
			averageGrid.HeightRequest = 64;
			averageGrid.ColumnSpacing = 8;
			averageGrid.HorizontalOptions = LayoutOptions.Center;
			averageGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			averageGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1) });
			averageGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });

			var averageDescriptionLabel = new Label ();
			Grid.SetColumn (averageDescriptionLabel, 0);
			averageDescriptionLabel.Style = avgDescription;
			averageGrid.Children.Add (averageDescriptionLabel);

			var separator = new BoxView ();
			Grid.SetColumn (separator, 1);
			separator.Style = verticalSeparator;
			averageGrid.Children.Add (separator);

			// The data stack and the indicator share cell 0 of this inner grid and overlap.
			// IsBusyAvg shows one of them: true shows the spinner, and false shows the figures
			// through the negation converter.
			var averageDataGrid = new Grid ();
			Grid.SetColumn (averageDataGrid, 2);

			var averageDataStack = new StackLayout ();
			Grid.SetRow (averageDataStack, 0);
			averageDataStack.Style = avgDataContainer;
			averageDataStack.Spacing = 2;
			averageDataStack.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsBusyAvg", converter: notConverter));

			var averageAmountLabel = new Label ();
			averageAmountLabel.Style = avgData;
			// The same "AvgData" value is bound twice. Here it shows the figure, and in the next
			// label the unit text; both converters pick the same scale (512 MB shows "512 MB").
			averageAmountLabel.SetBinding (Label.TextProperty, new Binding ("AvgData", converter: readableConverter));
			averageDataStack.Children.Add (averageAmountLabel);

			var averageUnitLabel = new Label ();
			averageUnitLabel.Style = avgData;
			averageUnitLabel.SetBinding (Label.TextProperty, new Binding ("AvgData", converter: unitConverter));
			averageDataStack.Children.Add (averageUnitLabel);
			averageDataGrid.Children.Add (averageDataStack);

			var averageIndicator = new ActivityIndicator ();
			averageIndicator.Style = (Style) FindStaticResource ("BaseIndicator");
			// Bound without a converter, so it is the opposite of the data stack's visibility
			// above.
			averageIndicator.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsBusyAvg"));
			averageIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
			averageDataGrid.Children.Add (averageIndicator);
			averageGrid.Children.Add (averageDataGrid);
			mainStack.Children.Add (averageGrid);

			// The whole plans area is hidden unless ResultsAvailable is true. Inside it, IsBusy
			// decides whether the repeater or a spinner area is shown in the same row.
			var plansGrid = new Grid ();
			plansGrid.SetBinding (VisualElement.IsVisibleProperty, new Binding ("ResultsAvailable"));

			var plansRepeater = new Repeater ();
			Grid.SetRow (plansRepeater, 0);
			plansRepeater.SetValue (StackLayout.SpacingProperty, 16d);
			// Each element of Plans is given to planSelector as an item, and the template it
			// returns builds that item's card.
			plansRepeater.SetBinding (Repeater.ItemsSourceProperty, new Binding ("Plans"));
			plansRepeater.ItemTemplate = planSelector;
			plansRepeater.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsBusy", converter: notConverter));
			plansGrid.Children.Add (plansRepeater);

			// Keeps a height of 280 while plans load, so the page does not collapse to just a
			// spinner.
			var plansBusyStack = new StackLayout ();
			Grid.SetRow (plansBusyStack, 0);
			plansBusyStack.HeightRequest = 280;
			plansBusyStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			plansBusyStack.VerticalOptions = LayoutOptions.CenterAndExpand;
			plansBusyStack.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsBusy"));

			var plansIndicator = new ActivityIndicator ();
			plansIndicator.Style = (Style) FindStaticResource ("BaseIndicator");
			plansIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
			plansBusyStack.Children.Add (plansIndicator);
			plansGrid.Children.Add (plansBusyStack);
			mainStack.Children.Add (plansGrid);

			// Each of the three message boxes has its own flag: PlanChangeInProgress,
			// ResultsUnavailable and PlanChangeCompleted. Which boxes appear depends only on those
			// values in the binding context.
			var inProgressBox = new ContentBox ();
			inProgressBox.Style = infoBox;
			inProgressBox.SetBinding (VisualElement.IsVisibleProperty, new Binding ("PlanChangeInProgress"));
			var inProgressTitle = new Label ();
			inProgressTitle.Style = infoBoxMessageBold;
			inProgressTitle.Text = "Estamos procesando tu solicitud de cambio de plan.";
			inProgressBox.Children.Add (inProgressTitle);
			var inProgressMessage = new Label ();
			inProgressMessage.Style = infoBoxMessage;
			inProgressMessage.Text = "Te confirmaremos cuando se haya realizado.";
			inProgressBox.Children.Add (inProgressMessage);
			mainStack.Children.Add (inProgressBox);

			var unavailableBox = new ContentBox ();
			unavailableBox.Style = infoBox;
			unavailableBox.SetBinding (VisualElement.IsVisibleProperty, new Binding ("ResultsUnavailable"));
			var unavailableTitle = new Label ();
			unavailableTitle.Style = infoBoxMessageBold;
			unavailableTitle.Text = "Tu Test Drive ha finalizado.";
			unavailableBox.Children.Add (unavailableTitle);
			var unavailableMessage = new Label ();
			unavailableMessage.Style = infoBoxMessage;
			unavailableMessage.Text = "Próximamente te estaremos sugiriendo tu plan ideal!";
			unavailableBox.Children.Add (unavailableMessage);
			mainStack.Children.Add (unavailableBox);

			var completedBox = new ContentBox ();
			completedBox.Style = infoBox;
			completedBox.SetBinding (VisualElement.IsVisibleProperty, new Binding ("PlanChangeCompleted"));
			var completedTitle = new Label ();
			completedTitle.Style = infoBoxMessageBold;
			completedTitle.Text = "¡Ya cambiaste tu plan!";
			completedBox.Children.Add (completedTitle);
			var completedMessage = new Label ();
			completedMessage.Style = infoBoxMessage;
			completedMessage.Text = "Gracias por probar Test Drive.";
			completedBox.Children.Add (completedMessage);
			mainStack.Children.Add (completedBox);

			// The converter runs before StringFormat. A date that the converter renders as D shows
			// as "Tu Test Drive finalizó el D", with a bottom margin of 24 to end the scrolled
			// content.
			var dueDateLabel = new Label ();
			dueDateLabel.Style = (Style) FindStaticResource ("SmallText");
			dueDateLabel.Margin = new Thickness (0, 0, 0, 24);
			dueDateLabel.SetBinding (Label.TextProperty, new Binding ("DueDate", converter: dateConverter, stringFormat: "Tu Test Drive finalizó el {0}"));
			mainStack.Children.Add (dueDateLabel);

			// The tree is assembled from the inside out and Content is set last: the card holds
			// the scroll view, which holds the main stack.
			scrollView.Content = mainStack;
			container.Children.Add (scrollView);
			Content = container;
        }

		/// <summary>
		/// Looks up a key in the page's Resources first, then in the application's resources, and
		/// returns the first match. A page entry therefore hides an application entry with the same
		/// key.
		/// </summary>
		private object FindStaticResource (string key)
		{
			object value;
			// TryGetValue on the page dictionary also searches its merged dictionaries, so keys
			// from ContentPageResources and RoundedButtonResources are found here.
			if (Resources != null && Resources.TryGetValue (key, out value))
				return value;
			// Checks that Application.Current exists first, so the lookup only falls through to
			// the throw below when no application is running.
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			// A key found in neither dictionary raises KeyNotFoundException naming the key. A
			// misspelled key fails while the page is built instead of leaving a default value.
			throw new KeyNotFoundException ($"Static resource '{key}' not found.");
		}
    }
}
