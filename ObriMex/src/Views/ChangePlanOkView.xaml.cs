/*
 * Popup page code-behind with no logic of its own; its layout loads from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObriMex.Resources;
using ObriMex.Customizations;

namespace ObriMex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangePlanOkView : PopupPage
    {
		public ChangePlanOkView ()
		{
			// Loads the XAML-defined layout; the page shows nothing until this call completes.
			InitializeComponent ();
		}
    }
}
