/*
 * Reuses ChangePlanDebtViewModel for the improve-plan flow, passing false to its constructor.
 */
using Xamarin.Forms.Internals;

namespace ObriMex.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ImprovePlanChangePlanDebtViewModel : ChangePlanDebtViewModel
    {
        public ImprovePlanChangePlanDebtViewModel() : base(false)
        {
        }
    }
}
