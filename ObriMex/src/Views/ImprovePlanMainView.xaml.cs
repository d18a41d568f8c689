/*
 * Xamarin.Forms page code-behind; its XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImprovePlanMainView : ContentPage
    {
        public ImprovePlanMainView()
        {
            // Builds the XAML-defined controls; named elements stay null before this call.
            InitializeComponent();
        }
    }
}
