/*
 * Backs a XAML resource dictionary, compiled at build time, whose entries load when constructed.
 */
using ObriMex.Customizations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionButtonResources : ResourceDictionary
    {
        public ActionButtonResources()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
