/*
 * Builds its compiled XAML markup, then takes a view model from the dependency container as its
 * binding context.
 */
using ObriMex.Resources;
using ObriMex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Customizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Consumption : ContentBox
    {
        public Consumption()
        {
            InitializeComponent();

            // Assigned after InitializeComponent, so the XAML bindings resolve against this view
            // model.
            BindingContext = DependencyContainer.Resolve<ConsumptionViewModel>();
        }
    }
}
