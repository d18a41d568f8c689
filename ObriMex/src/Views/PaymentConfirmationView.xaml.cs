/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentConfirmationView : ContentPage
    {
        public PaymentConfirmationView()
        {
            // Builds the page from its XAML; named controls are unset until this runs.
            InitializeComponent();
        }
    }
}
