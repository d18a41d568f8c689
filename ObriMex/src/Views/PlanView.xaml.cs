/*
 * A popup page, built from compiled XAML, for showing over other pages.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObriMex.Customizations;
using Rg.Plugins.Popup.Animations;

namespace ObriMex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlanView: Rg.Plugins.Popup.Pages.PopupPage
    {
        public PlanView()
        {
            // Loads the XAML layout; without this call the popup has no content.
            InitializeComponent();
        }
    }
}
