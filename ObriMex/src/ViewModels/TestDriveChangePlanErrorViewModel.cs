/*
 * Subclass of ChangePlanErrorViewModel that adds no members or behaviour of its own.
 */
namespace ObriMex.ViewModels
{
    public class TestDriveChangePlanErrorViewModel : ChangePlanErrorViewModel
    {
        public TestDriveChangePlanErrorViewModel()
        {
        }
    }
}
