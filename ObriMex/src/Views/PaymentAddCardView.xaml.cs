/*
 * Code-behind for a Rg.Plugins.Popup page whose layout comes from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentAddCardView : PopupPage
    {
        public PaymentAddCardView()
        {
            // Builds the controls declared in XAML, so it must run before they are accessed.
            InitializeComponent();
        }
    }
}
