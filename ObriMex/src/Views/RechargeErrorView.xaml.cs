/*
 * Declares a popup page based on Rg.Plugins.Popup whose constructor only loads its XAML-defined
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using ObriMex.Customizations;
using Rg.Plugins.Popup.Services;
using ObriMex.Resources;

namespace ObriMex.Views
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class RechargeErrorView: PopupPage
    {
        public RechargeErrorView()
        {
            // Builds the controls declared in the XAML before the page is used.
            InitializeComponent();
        }
    }
}
