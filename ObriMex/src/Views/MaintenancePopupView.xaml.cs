/*
 * A popup page from the Rg.Plugins.Popup library whose whole layout comes from its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenancePopupView : PopupPage
    {
        public MaintenancePopupView()
        {
            // Builds the layout declared in XAML; the page's named elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}
