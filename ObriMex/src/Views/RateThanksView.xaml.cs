/*
 * Defines a Rg.Plugins.Popup popup page whose constructor only builds its layout from XAML markup.
 */
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    public partial class RateThanksView : PopupPage
    {
        public RateThanksView()
        {
            InitializeComponent();
        }
    }
}
