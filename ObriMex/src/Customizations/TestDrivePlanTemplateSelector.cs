/*
 * Chooses a template for each plan view model. Keep results get KeepTemplate, and the rest
 * alternate between the even and odd templates by their position in Parent.
 */
using ObriMex.Models;
using ObriMex.ViewModels;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class TestDrivePlanTemplateSelector : DataTemplateSelector
    {
        public DataTemplate OddTemplate { get; set; }
        public DataTemplate EvenTemplate { get; set; }
        public DataTemplate KeepTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var data = item as PlanViewModel;
            if (data == null)
            {
                return null;
            }

            if (data.Result == PlanSuggestions.ResultType.Keep)
            {
                return this.KeepTemplate;
            }

            // Indexes are zero-based. Index 1 or 3 gives EvenTemplate, index 0 or 2 gives
            // OddTemplate, and an item with no Parent gets OddTemplate.
            if (data.Parent != null && data.Parent.IndexOf(data) % 2 != 0)
            {
                return this.EvenTemplate;
            }

            return this.OddTemplate;
        }
    }
}
