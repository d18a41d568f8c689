/*
 * Resource dictionary whose constructor loads the entries declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
	public partial class PopupPageResources : global::Xamarin.Forms.ResourceDictionary
	{
		public PopupPageResources()
		{
			this.InitializeComponent();
		}
	}
}
