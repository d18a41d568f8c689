/*
 * Plan-change popup for the improve-plan flow; it passes the improve-plan manager, settings and
 * false to BaseChangePlanPopup.
 */
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class ImprovePlanChangePlanViewModel : BaseChangePlanPopup
    {
        public ImprovePlanChangePlanViewModel(IImprovePlanManager improvePlanManager, ISettings settings) : base(improvePlanManager, settings, false)
        {
        }
    }
}
