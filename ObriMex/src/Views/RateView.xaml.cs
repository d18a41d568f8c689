/*
 * Popup page code-behind that, when its background is tapped, runs the bound rate view model's
 * close command.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views
{
    public partial class RateView : PopupPage
    {
        public RateView ()
        {
            InitializeComponent ();
        }

        protected override bool OnBackgroundClicked()
        {
            var context = BindingContext as ViewModels.RateViewModel;
            // Without a RateViewModel binding context, returns false and the close command is not
            // run.
            if (context == null)
                return false;

            context.CloseCommand.Execute(null);

            return true;
        }
    }
}
