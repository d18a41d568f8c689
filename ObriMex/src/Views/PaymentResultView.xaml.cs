/*
 * Popup page code-behind whose constructor just builds the XAML-declared layout.
 */
using Rg.Plugins.Popup.Pages;

namespace ObriMex.Views
{
    public partial class PaymentResultView : PopupPage
    {
        public PaymentResultView(){
            InitializeComponent();
        }
    }
}
