/*
 * A XAML-compiled resource dictionary whose entries are defined in its paired markup.
 */
using ObriMex.Customizations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PackagesResources : ResourceDictionary
    {
        public PackagesResources()
        {
            // Loads the markup's entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
