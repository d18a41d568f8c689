/*
 * Builds the compiled XAML page, loading its declared elements through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestDriveResultView : ContentPage
	{
		public TestDriveResultView()
		{
			InitializeComponent();
		}
	}
}
