/*
 * Code-behind for a popup page whose content comes entirely from its compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObriMex.Resources;
using ObriMex.Customizations;

namespace ObriMex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangePlanErrorView : PopupPage
    {
		public ChangePlanErrorView ()
		{
			// Builds the controls declared in the XAML; named elements are null before this runs.
			InitializeComponent ();
		}
	}
}
