/*
 * Code-behind for a compiled XAML view built on ContentBox; it only loads its layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObriMex.Resources;

namespace ObriMex.Customizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Recharge : ContentBox
    {
        public Recharge()
        {
            InitializeComponent();
        }
    }
}
