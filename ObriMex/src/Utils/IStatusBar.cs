/*
 * Declares one call that sets the status bar background to a Xamarin.Forms Color.
 */
using Xamarin.Forms;

namespace ObriMex.Utils
{
    public interface IStatusBar
    {
        void SetBackgroundColor(Color color);
    }
}
