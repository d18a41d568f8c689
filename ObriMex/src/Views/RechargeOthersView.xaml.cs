/*
 * Xamarin.Forms page whose constructor only builds the layout declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObriMex.Customizations;

namespace ObriMex.Views
{
    public partial class RechargeOthersView : ContentPage
    {
        public RechargeOthersView()
        {
            InitializeComponent();
        }
    }
}
