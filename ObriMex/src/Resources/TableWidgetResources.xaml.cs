/*
 * Code-behind for a XAML resource dictionary, which loads its markup on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
	public partial class TableWidgetResources : ResourceDictionary
	{
		public TableWidgetResources()
		{
			InitializeComponent();
		}
	}
}
