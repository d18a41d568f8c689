/*
 * Chooses a banner's template by its Clickable flag: ClickableBannersTemplate when set, otherwise
 * BannersTemplate.
 */
using ObriMex.Models;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class BannersDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BannersTemplate { get; set; }
        public DataTemplate ClickableBannersTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item == null)
            {
                return null;
            }

            // Any non-null item must be a Banner; any other type makes this cast throw
            // InvalidCastException.
            Banner banner = (Banner)item;

            if (!banner.Clickable)
            {
                return this.BannersTemplate;
            }

            return this.ClickableBannersTemplate;
        }
    }
}
