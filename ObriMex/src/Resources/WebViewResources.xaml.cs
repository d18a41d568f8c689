/*
 * Code-behind for a XAML resource dictionary; the constructor loads the resources defined in its
 * XAML.
 */
using ObriMex.Customizations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
	public partial class WebViewResources : ResourceDictionary
	{
		public WebViewResources()
		{
			InitializeComponent();
		}
	}
}
