/*
 * Gives the improve-plan flow its own type for ChangePlanOkViewModel, adding no behaviour.
 */
using Xamarin.Forms.Internals;

namespace ObriMex.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ImprovePlanChangePlanOkViewModel : ChangePlanOkViewModel
    {
        public ImprovePlanChangePlanOkViewModel() : base()
        {
        }
    }
}
