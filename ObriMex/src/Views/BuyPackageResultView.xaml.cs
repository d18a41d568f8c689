/*
 * Popup page whose constructor builds its XAML-declared layout.
 */
using Rg.Plugins.Popup.Pages;

namespace ObriMex.Views
{
    public partial class BuyPackageResultView : PopupPage
    {
        public BuyPackageResultView()
        {
            InitializeComponent();
        }
    }
}
