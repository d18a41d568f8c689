/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time, loaded by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MaintenanceView : ContentPage
	{
		public MaintenanceView()
		{
			InitializeComponent();
		}
	}
}
