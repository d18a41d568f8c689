/*
 * A result page with the fixed text "Lo sentimos" and ResultType.Error. Description is the
 * navigation value's ToString(), or null when no value was passed.
 */
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public class TestDriveErrorViewModel : ResultViewModel
    {
        private string description;

        public override string Text => "Lo sentimos";

        public override ResultType Result => ResultType.Error;

        public string Description
        {
            get => description;
            set => SetPropertyValue(ref description, value);
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            Description = navigationData?.ToString();
        }
    }
}
