/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using ObriMex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RechargeMenuView : ContentPage
    {
        public RechargeMenuView()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
