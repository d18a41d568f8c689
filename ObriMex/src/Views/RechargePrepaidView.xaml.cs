/*
 * Xamarin.Forms page whose constructor only loads the layout defined in its XAML.
 */
using ObriMex.Customizations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    // Nueva vista de acreditar saldo 
    public partial class RechargePrepaidView : ContentPage
    {
        public RechargePrepaidView()
        {
            // Must run first, because controls named in the XAML stay null until this builds them.
            InitializeComponent();
        }

    }
}
