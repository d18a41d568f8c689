using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Resources
{
    /// <summary>
    /// The base "ErrorBox" style, merged app-wide so every ErrorBox style can name it as
    /// BaseResourceKey.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorBoxResources : ResourceDictionary
    {
        public ErrorBoxResources()
        {
            InitializeComponent();
        }
    }
}
