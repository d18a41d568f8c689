/*
 * Resource dictionary whose entries come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BalanceAndConsumptionResources : ResourceDictionary
	{
		public BalanceAndConsumptionResources()
		{
			InitializeComponent();
		}
	}
}
