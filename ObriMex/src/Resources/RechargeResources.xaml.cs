/*
 * Code-behind for a resource dictionary whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RechargeResources : ResourceDictionary
    {
        public RechargeResources()
        {
            // Fills this dictionary with the entries declared in the paired XAML.
            InitializeComponent();
        }
    }
}
