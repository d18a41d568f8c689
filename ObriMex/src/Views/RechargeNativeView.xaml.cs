/*
 * Builds the recharge-amount page in code: it fills a page resource dictionary with styles,
 * triggers and converters, then assembles a stepper, amount options, an amount entry with an error
 * label and a continue button, all bound to the binding context.
 */
using System.Collections.Generic;
using ObriMex.Customizations;
using ObriMex.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Stepper = ObriMex.Customizations.Stepper;

namespace ObriMex.Views
{
    public partial class RechargeNativeView : ContentPage
    {
        // The page registered under its x:Name; the option cards bind their command through it.
        private RechargeNativeView Recharge;

        public RechargeNativeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each style must be added before the views that look it up.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("Recharge", this);
            if (StyleId == null)
            {
                StyleId = "Recharge";
            }
            Recharge = this;

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.MergedDictionaries.Add(new ImageEntryResources());
            resources.MergedDictionaries.Add(new RoundedButtonResources());
            resources.MergedDictionaries.Add(new ContentPageResources());
            resources.Add("moneyToString", new MoneyToStringConverter());
            resources.Add("not", new BooleanNegationConverter());

            resources.Add("RechargeMenu", new Style(typeof(ContentBox))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindStaticResource("White") },
                    new Setter { Property = ContentBox.ShadowColorProperty, Value = FindStaticResource("Gray30") },
                    new Setter { Property = ContentBox.CornerRadiusProperty, Value = 4f },
                    new Setter { Property = ContentBox.IconProperty, Value = new Binding("Icon") },
                    new Setter { Property = ContentBox.TitleProperty, Value = new Binding("Title") },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.StartAndExpand },
                    new Setter { Property = StackLayout.SpacingProperty, Value = 16d }
                }
            });

            resources.Add("OptionList", new Style(typeof(Repeater))
            {
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = new Thickness(32d, 16d) },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 132d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Repeater.ItemsSourceProperty, Value = new Binding("Options") }
                }
            });

            resources.Add("Option", new Style(typeof(RoundedButton))
            {
                BaseResourceKey = "SecondaryRoundedButton",
                Setters =
                {
                    new Setter { Property = RoundedButton.IOSBorderRadiusProperty, Value = 5 },
                    new Setter { Property = RoundedButton.AndroidBorderRadiusProperty, Value = 10 },
                    new Setter { Property = Button.BorderWidthProperty, Value = 1d },
                    new Setter { Property = Button.BorderColorProperty, Value = FindStaticResource("CybenoGreen") },
                    new Setter { Property = Button.TextColorProperty, Value = FindStaticResource("CybenoGreen") }
                }
            });

            resources.Add("SelectedOption", new Style(typeof(RoundedButton))
            {
                BaseResourceKey = "SecondaryRoundedButton",
                Setters =
                {
                    new Setter { Property = RoundedButton.IOSBorderRadiusProperty, Value = 5 },
                    new Setter { Property = RoundedButton.AndroidBorderRadiusProperty, Value = 10 },
                    new Setter { Property = Button.BorderWidthProperty, Value = 1d },
                    new Setter { Property = Button.BorderColorProperty, Value = FindStaticResource("CybenoGreen") },
                    new Setter { Property = RoundedButton.StartColorProperty, Value = FindStaticResource("CybenoGreen") },
                    new Setter { Property = RoundedButton.EndColorProperty, Value = FindStaticResource("CybenoGreen") },
                    new Setter { Property = Button.TextColorProperty, Value = FindStaticResource("White") }
                }
            });

            var emptyAmountTrigger = new DataTrigger(typeof(ImageEntry))
            {
                Binding = new Binding("Amount.Length"),
                Value = "0",
                Setters =
                {
                    new Setter { Property = ImageEntry.BorderColorProperty, Value = FindStaticResource("Gray10") },
                    new Setter { Property = Entry.FontSizeProperty, Value = 16d }
                }
            };
            var invalidAmountTrigger = new DataTrigger(typeof(ImageEntry))
            {
                Binding = new Binding("InvalidAmount"),
                Value = "true",
                Setters =
                {
                    new Setter { Property = ImageEntry.BorderColorProperty, Value = FindStaticResource("CybenoRed") },
                    new Setter { Property = Entry.TextColorProperty, Value = FindStaticResource("CybenoRed") }
                }
            };
            var validAmountTrigger = new DataTrigger(typeof(ImageEntry))
            {
                Binding = new Binding("InvalidAmount"),
                Value = "false",
                Setters =
                {
                    new Setter { Property = ImageEntry.BorderColorProperty, Value = FindStaticResource("Gray10") }
                }
            };
            resources.Add("AmountEntry", new Style(typeof(ImageEntry))
            {
                BaseResourceKey = "BaseImageEntry",
                Triggers = { emptyAmountTrigger, invalidAmountTrigger, validAmountTrigger },
                Behaviors = { new RegexBehavior { Pattern = "^\\d{0,3}$" } },
                Setters =
                {
                    new Setter { Property = ImageEntry.ImageProperty, Value = "icRecarga.png" },
                    new Setter { Property = InputView.KeyboardProperty, Value = Keyboard.Numeric },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 48d },
                    new Setter { Property = Entry.PlaceholderProperty, Value = "Otro monto" },
                    new Setter { Property = Entry.TextProperty, Value = new Binding("Amount") }
                }
            });

            resources.Add("AmountError", new Style(typeof(Label))
            {
                BaseResourceKey = "ErrorText",
                Setters =
                {
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = VisualElement.IsVisibleProperty, Value = new Binding("InvalidAmount") },
                    new Setter { Property = Label.TextProperty, Value = new Binding("MinRechargeAmount", stringFormat: "La recarga mínima es de $ {0}") },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 4d, 0d, 0d) }
                }
            });

            resources.Add("Stepper", new Style(typeof(Stepper))
            {
                Setters =
                {
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = new Binding("StepperWidth") },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d, 0d, 16d) }
                }
            });

            resources.Add("BtnContainerStyle", new Style(typeof(ButtonContainer))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d) },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.StartAndExpand },
                    new Setter { Property = Xamarin.Forms.Layout.IsClippedToBoundsProperty, Value = true },
                    new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(1d) },
                    new Setter { Property = Frame.BorderColorProperty, Value = FindStaticResource("CybenoGreen") },
                    new Setter { Property = ButtonContainer.SelectedProperty, Value = new Binding("Selected") },
                    new Setter { Property = Frame.HasShadowProperty, Value = false },
                    new Setter { Property = Frame.CornerRadiusProperty, Value = 4f },
                    new Setter { Property = ButtonContainer.AnimationProperty, Value = true }
                }
            });

            resources.Add("BtnContainerStack", new Style(typeof(StackLayout))
            {
                Setters =
                {
                    new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Vertical },
                    new Setter { Property = StackLayout.SpacingProperty, Value = 0d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand }
                }
            });

            var selectionBoxCornerRadius = new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "iOS" }, Value = "2" },
                    new On { Platform = new List<string> { "Android" }, Value = "4" }
                }
            };
            resources.Add("BaseSelectionBox", new Style(typeof(SelectionBox))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 268d },
                    new Setter { Property = ContentBox.CornerRadiusProperty, Value = selectionBoxCornerRadius },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand }
                }
            });

            resources.Add("BaseSelectionBoxLabel", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource("AppFontBold") }
                }
            });

            resources.Add("isNullOrEmpty", new IsNullOrEmptyConverter());
            resources.Add("greaterLengthBool", new GraterLengthToBoolConverter());

            resources.Add("optionTemplate", CreateRechargeOptionTemplate());

            ControlTemplate = (ControlTemplate)FindStaticResource("PageWithHeader");

            var contentBox = new ContentBox
            {
                Style = (Style)FindStaticResource("RechargeMenu")
            };

            var scrollView = new NoScrollbarScrollView();

            var stack = new StackLayout
            {
                Spacing = 0d,
                Margin = new Thickness(24d, 0d, 24d, 16d)
            };

            var stepper = new Stepper
            {
                Style = (Style)FindStaticResource("Stepper")
            };
            stepper.SetBinding(Stepper.StepsProperty, new Binding("Steps"));
            stepper.SetBinding(Stepper.CurrentProperty, new Binding("CurrentStep"));
            stepper.SetBinding(Stepper.LabelsProperty, new Binding("StepsLabels"));
            stack.Children.Add(stepper);

            stack.Children.Add(new Label { Text = "Seleccioná un monto a acreditar:" });

            var optionList = new Repeater
            {
                Style = (Style)FindStaticResource("OptionList"),
                ItemTemplate = (DataTemplate)FindStaticResource("optionTemplate")
            };
            optionList.SetValue(StackLayout.SpacingProperty, 8d);
            stack.Children.Add(optionList);

            var optionsIndicator = new ActivityIndicator
            {
                Style = (Style)FindStaticResource("BaseIndicator"),
                Margin = new Thickness(0d, 16d, 0d, 32d)
            };
            optionsIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRechargeOptionsBusy"));
            stack.Children.Add(optionsIndicator);

            var amountEntry = new ImageEntry
            {
                Style = (Style)FindStaticResource("AmountEntry"),
                AutomationId = "EtyAmount"
            };
            amountEntry.SetBinding(VisualElement.IsFocusedProperty, new Binding("AmountFocused", BindingMode.TwoWay));
            stack.Children.Add(amountEntry);

            stack.Children.Add(new Label
            {
                Style = (Style)FindStaticResource("AmountError"),
                AutomationId = "LblAmountError"
            });

            var buttonGrid = new Grid
            {
                Margin = new Thickness(0d, 16d, 0d, 0d)
            };
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(48d) });
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d) });

            var continueButton = new RoundedButton
            {
                Style = (Style)FindStaticResource("PrimaryRoundedButton"),
                AutomationId = "BtnContinue",
                Text = "Continuar"
            };
            Grid.SetRow(continueButton, 0);
            continueButton.SetBinding(Button.CommandProperty, new Binding("ContinueCommand"));
            continueButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("CanConfirm"));
            continueButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: (IValueConverter)FindStaticResource("not")));
            buttonGrid.Children.Add(continueButton);

            var busyIndicator = new ActivityIndicator
            {
                Style = (Style)FindStaticResource("BaseIndicator")
            };
            Grid.SetRow(busyIndicator, 0);
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            buttonGrid.Children.Add(busyIndicator);

            var hiddenGrid = new Grid
            {
                IsVisible = false
            };
            Grid.SetRow(hiddenGrid, 1);
            buttonGrid.Children.Add(hiddenGrid);

            stack.Children.Add(buttonGrid);

            scrollView.Content = stack;
            contentBox.Children.Add(scrollView);
            Content = contentBox;
        }

        /// <summary>
        /// Page resources win over application resources, and a key found in neither throws.
        /// </summary>
        private object FindStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
