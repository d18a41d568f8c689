/*
 * Differs from ChangePlanDebtViewModel only by passing true to its constructor.
 */
using ObriMex.Managers;

namespace ObriMex.ViewModels
{
    public class TestDriveChangePlanDebtViewModel : ChangePlanDebtViewModel
    {
        public TestDriveChangePlanDebtViewModel() : base(true)
        {
        }
    }
}
