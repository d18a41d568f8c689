/*
 * Code-behind for a resource dictionary whose entries are declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentPageResources : ResourceDictionary
    {
        public ContentPageResources()
        {
            // Fills this dictionary from its XAML.
            InitializeComponent();
        }
    }
}
