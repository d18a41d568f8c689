/*
 * Passes its plan to PlanViewModel, with testDriveWorkflow defaulting to true, and adds nothing
 * else.
 */
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public class TestDrivePlanVM : PlanViewModel
    {
        public TestDrivePlanVM(PlanInfo plan, bool testDriveWorkflow = true) : base(plan, testDriveWorkflow)
        {
        }
    }
}
