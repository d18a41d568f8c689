using Xamarin.Forms;

namespace ObriMex.Views
{
    public partial class TestDriveLoadingView : ContentPage
    {
        public TestDriveLoadingView()
        {
            // Throws at load if any StaticResource key, like Page or CybenoBlue, is missing.
            InitializeComponent();
        }
    }
}
