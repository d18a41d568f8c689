/*
 * A popup whose only addition is HeaderMargin: 32 on the sides when App.ScreenWidth is at least
 * 360, else 16, with 16 below in both cases.
 */
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class TestDriveDetailsViewModel : BasePopupViewModel
    {
        public Thickness HeaderMargin => App.ScreenWidth >= 360 ? new Thickness(32, 0, 32, 16) : new Thickness(16, 0, 16, 16);

        public TestDriveDetailsViewModel()
        {
        }
    }
}
