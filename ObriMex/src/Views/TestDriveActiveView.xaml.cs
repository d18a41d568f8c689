/*
 * Code-behind for a Xamarin.Forms page compiled from XAML; it adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestDriveActiveView : ContentPage
    {
        public TestDriveActiveView()
        {
            // Builds the elements declared in XAML, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}
