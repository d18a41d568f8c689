/*
 * Popup page code-behind; construction only loads the layout declared in its XAML.
 */
using Rg.Plugins.Popup.Pages;

namespace ObriMex.Views
{
    public partial class ChangePlanDebtView : PopupPage
    {
        public ChangePlanDebtView(){
            InitializeComponent();
        }        
    }
}
