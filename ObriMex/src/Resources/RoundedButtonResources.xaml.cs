/*
 * Code-behind that loads a XAML-defined resource dictionary when constructed.
 */
namespace ObriMex.Resources
{
    public partial class RoundedButtonResources : Xamarin.Forms.ResourceDictionary
    {
        /// <summary>
        /// Without InitializeComponent the dictionary would stay empty of its XAML entries.
        /// </summary>
        public RoundedButtonResources() => InitializeComponent();
    }
}
