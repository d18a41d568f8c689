/*
 * Popup page whose constructor only builds the layout from its XAML markup.
 */
using Rg.Plugins.Popup.Pages;
namespace ObriMex.Views
{
	public partial class ValidateClientView : PopupPage	{
		public ValidateClientView ()
		{
			InitializeComponent ();
		}
	}
}
