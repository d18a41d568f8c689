/*
 * Registers converters, a plan item template and layout styles in the page's resources, then
 * assembles a scrolled box whose plan list, busy indicator and message panels show or hide through
 * view-model bindings. Every style lookup goes through FindStaticResource.
 */
using System;
using System.Collections.Generic;

using global::Xamarin.Forms;
using ObriMex.Customizations;

namespace ObriMex.Views {
    public partial class ImprovePlanMainView : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Builds the page in code (there is no XAML file to load at runtime). Styles are added
        /// before they are looked up.
        /// </summary>
        private void InitializeComponent() {
            OnPlatform<float> PlatformCornerRadius() {
                return new OnPlatform<float> {
                    Platforms = {
                        new On { Platform = new List<string> { "iOS" }, Value = "4" },
                        new On { Platform = new List<string> { "Android" }, Value = "8" }
                    }
                };
            }

            var resources = new ResourceDictionary();
            this.Resources = resources;
            resources.MergedDictionaries.Add(new global::ObriMex.Resources.ContentPageResources());
            resources.MergedDictionaries.Add(new global::ObriMex.Resources.RoundedButtonResources());
            resources.Add("not", new BooleanNegationConverter());
            resources.Add("money", new NumberToStringConverter { DecimalDigits = 0 });

            var containerBox = new Style(typeof(ContentBox));
            containerBox.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource("White") });
            containerBox.Setters.Add(new Setter { Property = ContentBox.ShadowColorProperty, Value = FindStaticResource("Gray30") });
            containerBox.Setters.Add(new Setter { Property = ContentBox.IconProperty, Value = "icMejoraTuPlan.png" });
            containerBox.Setters.Add(new Setter { Property = ContentBox.TitleProperty, Value = "MEJORA TU PLAN" });
            containerBox.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            containerBox.Setters.Add(new Setter { Property = ContentBox.CornerRadiusProperty, Value = PlatformCornerRadius() });
            resources.Add("ContainerBox", containerBox);

            var keepPlanDescription = new Style(typeof(Label));
            keepPlanDescription.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("White") });
            keepPlanDescription.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            resources.Add("KeepPlanDescription", keepPlanDescription);

            var optionBox = new Style(typeof(ContentBox));
            optionBox.Setters.Add(new Setter { Property = ContentBox.ShadowColorProperty, Value = FindStaticResource("Gray30") });
            optionBox.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            optionBox.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            optionBox.Setters.Add(new Setter { Property = ContentBox.IsHeaderVisibleProperty, Value = false });
            optionBox.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(0) });
            optionBox.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(16, 0) });
            optionBox.Setters.Add(new Setter { Property = ContentBox.CornerRadiusProperty, Value = PlatformCornerRadius() });
            resources.Add("OptionBox", optionBox);

            var optionBox1 = new Style(typeof(ContentBox)) { BaseResourceKey = "OptionBox" };
            optionBox1.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#e5f9ff") });
            resources.Add("OptionBox1", optionBox1);

            var optionBox2 = new Style(typeof(ContentBox)) { BaseResourceKey = "OptionBox" };
            optionBox2.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#e4ffcc") });
            resources.Add("OptionBox2", optionBox2);

            var optionTitle1 = new Style(typeof(Label)) { BaseResourceKey = "ModuleTitle" };
            optionTitle1.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("CybenoBlue") });
            optionTitle1.Setters.Add(new Setter { Property = Label.TextProperty, Value = new Binding("Title") });
            optionTitle1.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8, 8, 8, 0) });
            resources.Add("OptionTitle1", optionTitle1);

            var optionTitle2 = new Style(typeof(Label)) { BaseResourceKey = "ModuleTitle" };
            optionTitle2.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("CybenoGreen") });
            optionTitle2.Setters.Add(new Setter { Property = Label.TextProperty, Value = new Binding("Title") });
            optionTitle2.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8, 8, 8, 0) });
            resources.Add("OptionTitle2", optionTitle2);

            var planDataContainer = new Style(typeof(StackLayout));
            planDataContainer.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            planDataContainer.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            resources.Add("PlanDataContainer", planDataContainer);

            var planTitle = new Style(typeof(Label)) { BaseResourceKey = "HighlightedText" };
            planTitle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            planTitle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 24d });
            planTitle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("White") });
            resources.Add("PlanTitle", planTitle);

            var planDescription = new Style(typeof(Label));
            planDescription.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("White") });
            planDescription.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            planDescription.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 8, 0, 0) });
            planDescription.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 130d });
            planDescription.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            resources.Add("PlanDescription", planDescription);

            var planPrice = new Style(typeof(Label));
            planPrice.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 36d });
            planPrice.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource("AppFontBold") });
            planPrice.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 60d });
            resources.Add("PlanPrice", planPrice);

            var planTaxes = new Style(typeof(Label));
            planTaxes.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 10d });
            planTaxes.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            planTaxes.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            planTaxes.Setters.Add(new Setter { Property = Label.TextProperty, Value = "IVA inc.\npor mes" });
            planTaxes.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 60d });
            resources.Add("PlanTaxes", planTaxes);

            var offer = new Style(typeof(RoundedButton)) { BaseResourceKey = "PrimaryRoundedButton" };
            offer.Setters.Add(new Setter { Property = Button.TextProperty, Value = "Confirmar" });
            offer.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 24) });
            offer.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 130d });
            offer.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            offer.Setters.Add(new Setter { Property = Button.TextProperty, Value = "Ver oferta" });
            offer.Setters.Add(new Setter { Property = Button.CommandProperty, Value = new Binding("MoreInfoCommand") });
            resources.Add("Offer", offer);

            var infoBox = new Style(typeof(ContentBox));
            infoBox.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource("CybenoBlue10") });
            infoBox.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(16) });
            infoBox.Setters.Add(new Setter { Property = ContentBox.IsHeaderVisibleProperty, Value = false });
            infoBox.Setters.Add(new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Vertical });
            infoBox.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(16, 8, 16, 16) });
            infoBox.Setters.Add(new Setter { Property = ContentBox.CornerRadiusProperty, Value = PlatformCornerRadius() });
            resources.Add("InfoBox", infoBox);

            var infoStack = new Style(typeof(StackLayout));
            infoStack.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource("CybenoBlue10") });
            infoStack.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(16) });
            infoStack.Setters.Add(new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Vertical });
            infoStack.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(16, 8, 16, 16) });
            resources.Add("InfoStack", infoStack);

            var infoBoxMessage = new Style(typeof(Label));
            infoBoxMessage.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("CybenoDarkBlue") });
            resources.Add("InfoBoxMessage", infoBoxMessage);

            var infoBoxMessageBold = new Style(typeof(Label)) { BaseResourceKey = "MainTitle" };
            infoBoxMessageBold.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindStaticResource("CybenoBlue") });
            resources.Add("InfoBoxMessageBold", infoBoxMessageBold);

            var infoBoxMessageBoldBottom = new Style(typeof(Label)) { BaseResourceKey = "InfoBoxMessageBold" };
            infoBoxMessageBoldBottom.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 16, 0, 0) });
            resources.Add("InfoBoxMessageBoldBottom", infoBoxMessageBoldBottom);

            var stackBackgroundImage = new Style(typeof(StackLayout));
            stackBackgroundImage.Behaviors.Add(new ResponsiveElementBehavior { WidthReference = 360d });
            resources.Add("StackBackgroundImage", stackBackgroundImage);

            var firstPlanTemplate = new DataTemplate();
            var firstPlanTemplateLoader = new PlanDataTemplate {
                parentValues = new object[] { firstPlanTemplate, resources, this },
                root = this
            };
            ((global::Xamarin.Forms.Internals.IDataTemplate)firstPlanTemplate).LoadTemplate = firstPlanTemplateLoader.LoadDataTemplate;
            resources.Add("firstPlanTemplate", firstPlanTemplate);

            var benefitsStyle = new Style(typeof(Image));
            benefitsStyle.Setters.Add(new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit });
            benefitsStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
            benefitsStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            resources.Add("BenefitsStyle", benefitsStyle);

            var separator = new Style(typeof(BoxView));
            separator.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            separator.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d });
            separator.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource("Gray30") });
            separator.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(24, 8, 24, 0) });
            resources.Add("Separator", separator);

            this.ControlTemplate = (ControlTemplate)FindStaticResource("PageWithHeader");

            var containerContent = new ContentBox();
            containerContent.Style = (Style)FindStaticResource("ContainerBox");

            var mainStack = new StackLayout {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var resultsGrid = new Grid();
            resultsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ResultsAvailable"));

            var plansRepeater = new Repeater();
            Grid.SetRow(plansRepeater, 0);
            plansRepeater.SetBinding(Repeater.ItemsSourceProperty, new Binding("Plans"));
            plansRepeater.ItemTemplate = (DataTemplate)FindStaticResource("firstPlanTemplate");
            plansRepeater.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: (IValueConverter)FindStaticResource("not")));
            resultsGrid.Children.Add(plansRepeater);

            var busyStack = new StackLayout {
                HeightRequest = 280d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(busyStack, 0);
            busyStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));

            var busyIndicator = new ActivityIndicator();
            busyIndicator.Style = (Style)FindStaticResource("BaseIndicator");
            busyIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
            busyStack.Children.Add(busyIndicator);
            resultsGrid.Children.Add(busyStack);
            mainStack.Children.Add(resultsGrid);

            var processingBox = new ContentBox();
            processingBox.Style = (Style)FindStaticResource("InfoBox");
            processingBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("PlanChangeInProgress"));
            processingBox.AutomationId = "LblProcessing";

            var processingTitle = new Label();
            processingTitle.Style = (Style)FindStaticResource("InfoBoxMessageBold");
            processingTitle.Text = "Estamos procesando tu solicitud de cambio de plan.";
            processingBox.Children.Add(processingTitle);

            var processingMessage = new Label();
            processingMessage.Style = (Style)FindStaticResource("InfoBoxMessage");
            processingMessage.Text = "Te confirmaremos por SMS cuando tu cambio de plan se haya realizado.";
            processingBox.Children.Add(processingMessage);
            mainStack.Children.Add(processingBox);

            var noPlanStack = new StackLayout();
            noPlanStack.Style = (Style)FindStaticResource("InfoStack");
            noPlanStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoSuggestions"));
            noPlanStack.BackgroundColor = Color.White;
            noPlanStack.AutomationId = "LblNoPlan";

            var noPlanImage = new Image {
                Source = "imgNoSugerencia.png",
                Aspect = Aspect.AspectFit
            };
            noPlanStack.Children.Add(noPlanImage);

            var noPlanTitle = new Label();
            noPlanTitle.Style = (Style)FindStaticResource("InfoBoxMessageBoldBottom");
            noPlanTitle.Text = "No tenemos un plan para sugerirte en este momento";
            noPlanStack.Children.Add(noPlanTitle);

            var noPlanMessage = new Label();
            noPlanMessage.Text = "Si querés mejorar tu plan podés conectarte al Chat y te asesoramos.";
            noPlanStack.Children.Add(noPlanMessage);
            mainStack.Children.Add(noPlanStack);

            var idealPlanStack = new StackLayout();
            idealPlanStack.Style = (Style)FindStaticResource("InfoStack");
            idealPlanStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("PlanIdeal"));
            idealPlanStack.BackgroundColor = Color.White;
            idealPlanStack.AutomationId = "LblIdelPlan";

            var idealPlanImage = new Image {
                Source = "imgValidado.png",
                Aspect = Aspect.AspectFit
            };
            idealPlanStack.Children.Add(idealPlanImage);

            var idealPlanTitle = new Label();
            idealPlanTitle.Style = (Style)FindStaticResource("InfoBoxMessageBoldBottom");
            idealPlanTitle.Text = "Actualmente ya cuentas con tu plan ideal";
            idealPlanStack.Children.Add(idealPlanTitle);
            mainStack.Children.Add(idealPlanStack);

            var scrollView = new NoScrollbarScrollView();
            scrollView.Content = mainStack;
            containerContent.Children.Add(scrollView);

            this.SetValue(ContentPage.ContentProperty, containerContent);
        }

        private object FindStaticResource(string key) {
            object value;
            // Page resources are checked first, so a page key shadows an application key with the
            // same name.
            if (this.Resources != null && this.Resources.TryGetValue(key, out value)) {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value)) {
                return value;
            }
            // A missing key throws instead of returning null.
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }
    }
}
