/*
 * Card deletion popup for the recharge flow, typed to RechargeData, with every behavior besides
 * construction taken from the base class.
 */
using ObriMex.Models;
using ObriMex.Services;

namespace ObriMex.ViewModels
{
    public class RechargeNativeDeleteCardViewModel : PaymentDeleteCardViewModel<RechargeData>
    {
        public RechargeNativeDeleteCardViewModel(IPaymentsService paymentsService) : base(paymentsService)
        {
        }
    }
}
