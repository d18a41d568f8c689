/*
 * Gives the improve-plan flow its own type for ChangePlanErrorViewModel, adding no behaviour.
 */
using Xamarin.Forms.Internals;

namespace ObriMex.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ImprovePlanChangePlanErrorViewModel : ChangePlanErrorViewModel
    {
        public ImprovePlanChangePlanErrorViewModel() : base()
        {
        }
    }
}
