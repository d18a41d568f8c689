/*
 * Popup page whose constructor loads its XAML-declared layout.
 */
using Rg.Plugins.Popup.Pages;

namespace ObriMex.Views
{
	public partial class ChangePlanView : PopupPage
	{
		public ChangePlanView()
		{
			// Builds the XAML elements; named controls are null before this runs.
			InitializeComponent();
		}
	}
}
