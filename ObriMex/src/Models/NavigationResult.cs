/*
 * Pairs a Xamarin.Forms web navigation outcome with the URL it concerns.
 */
using Xamarin.Forms;

namespace ObriMex.Models
{
    public class NavigationResult
    {
        public WebNavigationResult Result { get; set; }
        public string Url { get; set; }
    }
}
