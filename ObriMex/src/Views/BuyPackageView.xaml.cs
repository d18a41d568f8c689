/*
 * Xamarin.Forms page whose layout is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyPackageView : ContentPage
    {
        public BuyPackageView()
        {
            // Builds the controls declared in XAML, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}
