#pragma warning disable 1591

namespace ObriMex.Views {
    using System.Collections.Generic;
    using ObriMex.Resources;
    using ObriMex.Customizations;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System.ComponentModel;
    
    
    public partial class TestDriveResultView : global::Xamarin.Forms.ContentPage {
        
        private sealed partial class SecondPlanDataTemplate {
            
            /// <summary>
            /// Searched in array order by LookupResource, so the first entry holding a key
            /// overrides later ones and the application's resources.
            /// </summary>
            internal object[] parentValues;
            internal object root;
            
            /// <summary>
            /// Builds the green plan card: the same views as the plan option card, styled with the
            /// second set of keys. Each call makes new views, so cards never share controls.
            /// </summary>
            internal object LoadDataTemplate() {
                ContentBox optionBox = new ContentBox();
                optionBox.Style = (Style)LookupResource("OptionBox2");
                
                Label optionTitle = new Label();
                optionTitle.Style = (Style)LookupResource("OptionTitle2");
                optionBox.Children.Add(optionTitle);
                
                Grid optionGreen = new Grid();
                // The unboxing cast needs a Color under this key; any other type throws.
                optionGreen.BackgroundColor = (Color)LookupResource("CybenoGreen");
                optionGreen.Padding = new Thickness(0, 16, 0, 0);
                
                Image optionImage = new Image();
                Grid.SetRow(optionImage, 0);
                optionImage.Style = (Style)LookupResource("OptionImage2");
                optionGreen.Children.Add(optionImage);
                
                StackLayout planContainer = new StackLayout();
                Grid.SetRow(planContainer, 0);
                planContainer.Style = (Style)LookupResource("PlanDataContainer");
                planContainer.Spacing = 0;
                
                Label planTitleLabel = new Label();
                planTitleLabel.Style = (Style)LookupResource("PlanTitle");
                planTitleLabel.SetBinding(Label.FormattedTextProperty, new Binding("Name"));
                planContainer.Children.Add(planTitleLabel);
                
                Label planDescriptionLabel = new Label();
                planDescriptionLabel.Style = (Style)LookupResource("PlanDescription");
                planDescriptionLabel.SetBinding(Label.FormattedTextProperty, new Binding("Description"));
                planContainer.Children.Add(planDescriptionLabel);
                
                StackLayout stackPrice = new StackLayout();
                stackPrice.Orientation = StackOrientation.Horizontal;
                stackPrice.Spacing = 4;
                stackPrice.Margin = new Thickness(0, 20, 0, 0);
                
                Label planPriceLabel = new Label();
                planPriceLabel.Style = (Style)LookupResource("PlanPrice");
                // Looked up when the card is built, so a missing money key fails then rather than
                // when Price changes.
                IValueConverter moneyConverter = (IValueConverter)LookupResource("money");
                planPriceLabel.SetBinding(Label.TextProperty, new Binding("Price", converter: moneyConverter, stringFormat: "${0}"));
                stackPrice.Children.Add(planPriceLabel);
                
                Label planTaxesLabel = new Label();
                planTaxesLabel.Style = (Style)LookupResource("PlanTaxes");
                stackPrice.Children.Add(planTaxesLabel);
                
                planContainer.Children.Add(stackPrice);
                
                RoundedButton offerButton = new RoundedButton();
                offerButton.Style = (Style)LookupResource("Offer");
                planContainer.Children.Add(offerButton);
                
                optionGreen.Children.Add(planContainer);
                optionBox.Children.Add(optionGreen);
                return optionBox;
            }
            
            /// <summary>
            /// Checks each parent in order: a VisualElement through its own Resources, a
            /// ResourceDictionary directly; other values are skipped. Only then the application's
            /// dictionary.
            /// </summary>
            private object LookupResource(string key) {
                object value;
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        VisualElement element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                            return value;
                        ResourceDictionary dictionary = parent as ResourceDictionary;
                        if (dictionary != null && dictionary.TryGetValue(key, out value))
                            return value;
                    }
                }
                // With no Application or no key, the lookup falls through to KeyNotFoundException
                // rather than a NullReferenceException.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}

#pragma warning restore 1591
