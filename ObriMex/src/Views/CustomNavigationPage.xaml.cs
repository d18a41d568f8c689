/*
 * Navigation page whose layout comes from its XAML markup, which InitializeComponent loads in
 * either constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class CustomNavigationPage : Xamarin.Forms.NavigationPage
    {
        public CustomNavigationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor sets root as the first page before the markup loads.
        /// </summary>
        public CustomNavigationPage(Page root)
			: base(root)
        {
            InitializeComponent();
        }
    }
}
