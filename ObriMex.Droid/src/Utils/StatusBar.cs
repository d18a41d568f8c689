/*
 * Android IStatusBar implementation whose SetBackgroundColor changes nothing.
 */
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.Droid.Utils
{
    public class StatusBar : IStatusBar
    {
        public void SetBackgroundColor(Color color)
        {
        }
    }

}
