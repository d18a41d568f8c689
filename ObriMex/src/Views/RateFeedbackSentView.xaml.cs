/*
 * A popup page whose layout comes wholly from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RateFeedbackSentView : PopupPage
    {
        public RateFeedbackSentView()
        {
            // Builds the controls declared in the XAML; without it the popup shows nothing.
            InitializeComponent();
        }
    }
}
