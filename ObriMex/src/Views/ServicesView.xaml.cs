/*
 * Content page code-behind: the constructor just builds the controls declared in the compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicesView : ContentPage
    {
        public ServicesView()
        {
            InitializeComponent();
        }
    }
}
