/*
 * Code-behind for a popup page whose layout comes from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RateFeedbackView : PopupPage
    {
        public RateFeedbackView()
        {
            // Builds the XAML-defined controls; without this call the popup has no content.
            InitializeComponent();
        }
    }
}
