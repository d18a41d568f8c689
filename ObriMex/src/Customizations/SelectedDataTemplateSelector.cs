/*
 * Picks a template by reading a bool property named Selected through reflection, so any item type
 * with that property works. Items without it, or with a non-bool Selected, get no template.
 */
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class SelectedDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalTemplate { get; set; }
        public DataTemplate SelectedTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item == null)
            {
                return null;
            }

            // Reflection runs on every selection, and the first property named Selected that is
            // found is used.
            var selectedProperty = item.GetType().GetRuntimeProperties().FirstOrDefault(p => p.Name == "Selected");

            if (selectedProperty == null || selectedProperty.PropertyType != typeof(bool))
            {
                return null;
            }

            // False picks NormalTemplate and true picks SelectedTemplate.
            if (!(bool)selectedProperty.GetValue(item))
            {
                return this.NormalTemplate;
            }

            return this.SelectedTemplate;
        }
    }
}
