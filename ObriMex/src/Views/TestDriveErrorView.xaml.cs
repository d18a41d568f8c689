/*
 * Code-behind for a popup page from the Rg.Plugins.Popup library, whose constructor loads its
 * compiled XAML layout.
 */
using ObriMex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestDriveErrorView : Rg.Plugins.Popup.Pages.PopupPage
	{
		public TestDriveErrorView ()
		{
			// Builds the controls declared in the paired XAML, which exist only after this call.
			InitializeComponent ();
		}
	}
}
