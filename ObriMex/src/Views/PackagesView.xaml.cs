/*
 * Keeps the HighlightedPackage element's binding context equal to the view's own binding context.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PackagesView
    {
        public PackagesView()
        {
            try
            {
                InitializeComponent();
            
                // Copies the current context now, because the handler below only fires on later
                // changes.
                HighlightedPackage.BindingContext = BindingContext;
                BindingContextChanged += (sender, eventArgs) =>
                {
                    // The sender is this view, so the cast holds.
                    HighlightedPackage.BindingContext = ((PackagesView) sender).BindingContext;
                };
            }
            catch (Exception)
            {
            }
        }
    }
}
