/*
 * A popup page whose content is defined in its compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivePackageView : PopupPage
    {
        public ActivePackageView()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
