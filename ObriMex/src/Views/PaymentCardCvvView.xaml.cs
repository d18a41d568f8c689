/*
 * Popup page code-behind; its content comes from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PaymentCardCvvView : PopupPage
	{
        public PaymentCardCvvView()
		{
			// Builds the XAML-declared controls; without it the popup shows nothing.
			InitializeComponent ();
		}
	}
}
