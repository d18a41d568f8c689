/*
 * A Xamarin.Forms content page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BrowserWebView : ContentPage
    {
        public BrowserWebView()
        {
            // Builds the page content from that XAML.
            InitializeComponent();
        }
    }
}
