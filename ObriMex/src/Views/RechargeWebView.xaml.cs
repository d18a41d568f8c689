/*
 * Code-behind for a content page whose constructor only builds the controls declared in its
 * compiled XAML markup.
 */
using ObriMex.Customizations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RechargeWebView : ContentPage
    {
        public RechargeWebView()
        {
            InitializeComponent();
        }
    }
}
