/*
 * Code-behind for a compiled XAML page that adds no behaviour beyond loading its markup.
 */
using ObriMex.Customizations;
using ObriMex.ViewModels;
using ObriMex.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillViewerView : ContentPage
    {
        public BillViewerView()
        {
            // Builds the elements declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
