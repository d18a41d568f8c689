using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Entry that the platform renderer gives its own background and vertically centred text.
    /// </summary>
    public class CustomTextView : Entry
    {
    }
}
