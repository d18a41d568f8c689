/*
 * A popup page whose content comes entirely from its paired XAML markup.
 */
using ObriMex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;

namespace ObriMex.Views
{
    public partial class TestDriveEndedView : PopupPage
    {
        public TestDriveEndedView()
        {
            // Builds the XAML-declared controls, so it must run before any are used.
            InitializeComponent();
        }
    }
}
