/*
 * PlanViewModel subtype for improve-plan cards; testDriveWorkflow defaults to true and passes
 * unchanged to the base.
 */
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public class ImprovePlanVM : PlanViewModel
    {
        public ImprovePlanVM(PlanInfo plan, bool testDriveWorkflow = true) : base(plan, testDriveWorkflow)
        {
        }
    }
}
