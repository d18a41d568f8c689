/*
 * Code-behind for a compiled XAML resource dictionary whose constructor loads its markup-defined
 * resources.
 */
using ObriMex.Customizations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
    /// <summary>
    /// Image entry resources
    /// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ImageEntryResources : ResourceDictionary
	{
        public ImageEntryResources ()
		{
			// Without this call the XAML resources are never added, leaving the dictionary empty.
			InitializeComponent ();
		}
	}
}
