/*
 * A popup page with no logic beyond loading its XAML-declared content.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace ObriMex.Views
{
    public partial class RechargeHelpPopupView : PopupPage
    {
        public RechargeHelpPopupView()
        {
            InitializeComponent();
        }
    }
}
