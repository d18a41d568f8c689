/*
 * Code-behind for a popup page whose only work is loading the layout declared in its compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RechargeProcessingView : Rg.Plugins.Popup.Pages.PopupPage
    {
        public RechargeProcessingView()
        {
            InitializeComponent();
        }
    }
}
