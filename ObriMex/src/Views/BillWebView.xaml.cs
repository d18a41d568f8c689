/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillWebView : ContentPage
    {
        public BillWebView()
        {
            // Loads the XAML-declared content; skipping it leaves the page without that content.
            InitializeComponent();
        }
    }
}
