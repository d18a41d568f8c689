/*
 * Subclass of ChangePlanOkViewModel that adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class TestDriveChangePlanOkViewModel : ChangePlanOkViewModel
    {
        public TestDriveChangePlanOkViewModel()
        {
        }
    }
}
