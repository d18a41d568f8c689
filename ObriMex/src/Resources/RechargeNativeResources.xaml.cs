/*
 * Builds a Xamarin.Forms resource dictionary whose entries are loaded from its paired XAML markup.
 */
using ObriMex.Customizations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
	public partial class RechargeNativeResources : ResourceDictionary
	{
		public RechargeNativeResources()
		{
			InitializeComponent();
		}
	}
}
