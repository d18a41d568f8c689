/*
 * Resource dictionary backed by compiled XAML, filled when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginResources : ResourceDictionary {
        public LoginResources() {
            // Loads the XAML-declared resources; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
