/*
 * Popup page whose content comes from its XAML markup, which the constructor loads through
 * InitializeComponent.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views {
	public partial class FeatureNotSupportedPopupView : Rg.Plugins.Popup.Pages.PopupPage {
		public FeatureNotSupportedPopupView() {
			InitializeComponent();
		}
	}
}
