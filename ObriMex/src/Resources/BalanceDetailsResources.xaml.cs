/*
 * Code-behind that builds a resource dictionary from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
    public partial class BalanceDetailsResources : ResourceDictionary
    {
        public BalanceDetailsResources()
        {
            // Skipping this call leaves the dictionary empty.
            InitializeComponent();
        }
    }
}
