/*
 * Xamarin.Forms page code-behind; its constructor only loads the layout declared in XAML.
 */
namespace ObriMex.Views
{
    public partial class LoginView : Xamarin.Forms.ContentPage
    {
        public LoginView()
        {
            InitializeComponent();
        }
    }
}
