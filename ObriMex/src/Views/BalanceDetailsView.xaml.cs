using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BalanceDetailsView : ContentPage
    {
        /// <summary>
        /// Four balance tables (money, data, calls, SMS) and a refresh indicator, all bound to
        /// BalanceDetailsViewModel.
        /// </summary>
        public BalanceDetailsView()
        {
            InitializeComponent();
        }
    }
}
