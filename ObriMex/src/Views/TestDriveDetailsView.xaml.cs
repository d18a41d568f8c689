/*
 * Code-behind for a popup page whose layout comes from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class TestDriveDetailsView : PopupPage
	{
		public TestDriveDetailsView ()
		{
			// Builds the XAML-defined controls, so it must run before they are used.
			InitializeComponent ();
		}
	}
}
