/*
 * Code-behind for a popup page whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace ObriMex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentDeleteCardView : PopupPage
	{
		public PaymentDeleteCardView()
		{
			// Builds the XAML elements, which must exist before any use.
			InitializeComponent();
		}
	}
}
