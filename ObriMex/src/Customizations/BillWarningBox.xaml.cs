/*
 * Stacked layout whose compiled XAML content is bound to a BillBoxViewModel resolved from
 * DependencyContainer.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObriMex.ViewModels;

namespace ObriMex.Customizations
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BillWarningBox : StackLayout
	{
		public BillWarningBox()
		{
			InitializeComponent ();
			BindingContext = DependencyContainer.Resolve<BillBoxViewModel>();
		}
	}
}
