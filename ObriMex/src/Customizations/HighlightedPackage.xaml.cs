/*
 * Sets up a content box whose grid's first row height follows the screen width.
 */
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public partial class HighlightedPackage : ContentBox
    {
        public HighlightedPackage()
        {
            InitializeComponent();

            // Needs InitializeComponent to have created Container first; a screen width of 360
            // gives a row of about 128.
            Container.RowDefinitions[0].Height = new GridLength(0.35555556f * App.ScreenWidth);
        }
    }
}
