/*
 * Compiled-XAML page whose constructor only builds the content defined in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeTutorialView : ContentPage
    {
        public WelcomeTutorialView()
        {
            InitializeComponent();
        }
    }
}
