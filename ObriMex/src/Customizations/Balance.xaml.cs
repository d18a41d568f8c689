/*
 * Content box whose XAML-defined elements bind to a BalanceViewModel resolved through
 * DependencyContainer.
 */
using ObriMex.ViewModels;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Customizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Balance : ContentBox
    {
        public Balance()
        {
            InitializeComponent();
            // Child elements inherit this view model as their binding context.
            BindingContext = DependencyContainer.Resolve<BalanceViewModel>();
        }
    }
}
