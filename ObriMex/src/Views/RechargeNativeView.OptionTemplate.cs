/*
 * Builds in code the item template for recharge options. Each option becomes a tappable
 * ButtonContainer that raises a command on the BindingContext of the element named "Recharge" and
 * passes the option itself as the parameter. Inside, a vertical stack holds three SelectionBox
 * tiles. The amount tile and the gift strip share one visibility binding on Gift, and the plain
 * amount tile uses a different converter on the same property. Resources are looked up on the page
 * first, then in the application dictionary.
 */
using ObriMex.Customizations;
using Xamarin.Forms;

namespace ObriMex.Views
{
	public partial class RechargeNativeView : ContentPage
	{
		/// <summary>
		/// Page resources win over application ones. A key missing from both reaches the
		/// application dictionary's indexer, so it is not turned into null here.
		/// </summary>
		private object FindTemplateResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}
			return Application.Current.Resources[key];
		}

		private DataTemplate CreateRechargeOptionTemplate()
		{
			// The factory runs for each realized item, so every option gets its own controls, and
			// every resource lookup repeats per item.
			return new DataTemplate(() =>
			{
				var container = new ButtonContainer
				{
					Style = (Style)FindTemplateResource("BtnContainerStyle"),
					AutomationId = "BtnRechargePromotion"
				};
				// Inside the template the BindingContext is the option, so the command is reached
				// through the named page element's BindingContext instead.
				container.SetBinding(ButtonContainer.CommandProperty,
					new Binding("BindingContext.SelectButtonContainerOptionAsyncCommand", source: this.FindByName<Element>("Recharge")));
				// The path "." binds the whole option object, which the command receives to know
				// which option was tapped.
				container.SetBinding(ButtonContainer.CommandParameterProperty, new Binding("."));
				container.BackgroundSelected = (Color)FindTemplateResource("CybenoGreen");
				container.SetValue(ButtonContainer.BackgroundUnselectedProperty, Color.White);

				var stack = new StackLayout
				{
					Style = (Style)FindTemplateResource("BtnContainerStack")
				};

				// Amount shown on top when the option carries a gift
				var amountBox = new SelectionBox
				{
					Style = (Style)FindTemplateResource("BaseSelectionBox"),
					HeightRequest = 38d
				};
				// The same binding is repeated on the gift strip, so the amount tile and the strip
				// appear or hide together.
				amountBox.SetBinding(VisualElement.IsVisibleProperty,
					new Binding("Gift", converter: (IValueConverter)FindTemplateResource("greaterLengthBool"), converterParameter: "0"));
				amountBox.BackgroundSelected = (Color)FindTemplateResource("CybenoGreen");
				amountBox.SetValue(SelectionBox.TextColorSelectedProperty, Color.White);
				amountBox.SetValue(SelectionBox.BackgroundUnselectedProperty, Color.Transparent);
				amountBox.TextColorUnselected = (Color)FindTemplateResource("CybenoGreen");
				// The bottom corners stay square so this tile sits flush on the gift strip, whose
				// top corners are squared below.
				amountBox.SetValue(ContentBox.CornerRadiusBottomLeftProperty, false);
				amountBox.SetValue(ContentBox.CornerRadiusBottomRightProperty, false);

				var amountLabel = new Label
				{
					Style = (Style)FindTemplateResource("BaseSelectionBoxLabel"),
					FontSize = 18d
				};
				amountLabel.SetBinding(Label.TextProperty,
					new Binding("Amount", converter: (IValueConverter)FindTemplateResource("moneyToString")));
				amountBox.Children.Add(amountLabel);
				stack.Children.Add(amountBox);

				// Gift strip below the amount
				var giftBox = new SelectionBox
				{
					Style = (Style)FindTemplateResource("BaseSelectionBox"),
					HeightRequest = 28d
				};
				giftBox.SetBinding(VisualElement.IsVisibleProperty,
					new Binding("Gift", converter: (IValueConverter)FindTemplateResource("greaterLengthBool"), converterParameter: "0"));
				giftBox.SetValue(SelectionBox.BackgroundSelectedProperty, Color.FromRgb(85, 176, 0));
				giftBox.SetValue(SelectionBox.TextColorSelectedProperty, Color.White);
				giftBox.BackgroundUnselected = (Color)FindTemplateResource("CybenoGreen01Opacity");
				giftBox.TextColorUnselected = (Color)FindTemplateResource("CybenoGreen");
				giftBox.SetValue(ContentBox.CornerRadiusTopLeftProperty, false);
				giftBox.SetValue(ContentBox.CornerRadiusTopRightProperty, false);

				var giftStack = new StackLayout
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Orientation = StackOrientation.Horizontal
				};

				var giftLabel = new Label();
				giftLabel.SetBinding(Label.TextProperty, new Binding("Gift"));
				giftLabel.Style = (Style)FindTemplateResource("BaseSelectionBoxLabel");
				giftLabel.FontSize = 12d;
				giftStack.Children.Add(giftLabel);
				giftBox.Children.Add(giftStack);
				stack.Children.Add(giftBox);

				// Plain amount when the option has no gift
				var plainBox = new SelectionBox
				{
					Style = (Style)FindTemplateResource("BaseSelectionBox"),
					HeightRequest = 48d
				};
				// Stacked, the gift pair is 38 + 28 = 66 units tall against 48 units for this
				// single tile.
				plainBox.SetBinding(VisualElement.IsVisibleProperty,
					new Binding("Gift", converter: (IValueConverter)FindTemplateResource("isNullOrEmpty")));
				plainBox.BackgroundSelected = (Color)FindTemplateResource("CybenoGreen");
				plainBox.SetValue(SelectionBox.TextColorSelectedProperty, Color.White);
				plainBox.SetValue(SelectionBox.BackgroundUnselectedProperty, Color.Transparent);
				plainBox.TextColorUnselected = (Color)FindTemplateResource("CybenoGreen");

				var plainLabel = new Label();
				plainLabel.SetBinding(Label.TextProperty,
					new Binding("Amount", converter: (IValueConverter)FindTemplateResource("moneyToString")));
				plainLabel.Style = (Style)FindTemplateResource("BaseSelectionBoxLabel");
				plainLabel.FontSize = 18d;
				plainBox.Children.Add(plainLabel);
				stack.Children.Add(plainBox);

				// The stack is set as the button's content only after all three tiles are added,
				// and the container is the template's root.
				container.Content = stack;
				return container;
			});
		}
	}
}
