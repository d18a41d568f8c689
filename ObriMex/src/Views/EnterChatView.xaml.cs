/*
 * Code-behind for a Xamarin.Forms page whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterChatView : ContentPage
    {
        public EnterChatView()
        {
            // Builds the controls declared in XAML; they are unset before this call.
            InitializeComponent();
        }
    }
}
