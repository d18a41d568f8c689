/*
 * Resource dictionary whose entries are loaded from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ObriMex.Resources
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VerticalMenuResources : ResourceDictionary
	{
		public VerticalMenuResources ()
		{
			// Without this call the dictionary stays empty.
			InitializeComponent ();
		}
	}
}
