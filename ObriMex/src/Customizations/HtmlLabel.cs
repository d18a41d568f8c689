using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Label whose Text is HTML; the platform renderer shows it formatted.
    /// </summary>
    public class HtmlLabel : Label
    {
    }
}
