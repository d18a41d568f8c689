/*
 * A popup page whose layout and content come entirely from its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentAddCardErrorView : PopupPage
    {
        public PaymentAddCardErrorView()
        {
            // Builds the XAML-declared controls, which stay null until this call runs.
            InitializeComponent();
        }
    }
}
