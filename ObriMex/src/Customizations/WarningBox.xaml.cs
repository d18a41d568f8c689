/*
 * Derives from MessageBox, adding only XAML-compiled markup loaded at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Customizations
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WarningBox : MessageBox
	{
        public WarningBox()
		{
			InitializeComponent ();
		}
	}
}
