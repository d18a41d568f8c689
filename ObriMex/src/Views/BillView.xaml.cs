/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillView : ContentPage
    {
        public BillView()
        {
            // Builds the XAML-defined controls, which must exist before any code uses them.
            InitializeComponent();
		}
    }
}
