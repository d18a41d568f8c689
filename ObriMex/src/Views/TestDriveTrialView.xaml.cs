/*
 * Code-behind for a Xamarin.Forms page whose content is built from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestDriveTrialView : ContentPage
    {
        public TestDriveTrialView()
        {
            // Code that uses the XAML-defined elements must run after this call.
            InitializeComponent();
        }
    }
}
