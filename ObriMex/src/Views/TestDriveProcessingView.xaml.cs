/*
 * Code-behind for a XAML content page, compiled at build time, that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestDriveProcessingView : ContentPage
    {
        public TestDriveProcessingView()
        {
            // Builds the elements declared in the page's XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
