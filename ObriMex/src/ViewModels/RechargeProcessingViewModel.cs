/*
 * Supplies the wording for the result popup shown while a recharge request is being processed. It
 * reports the Processing result type and reads the signed-in user's plan type on every access to
 * its texts.
 */
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class RechargeProcessingViewModel : ResultViewModel
    {
        public override string Text
        {
            get
            {
                if (authenticationManager.AuthenticatedUser.PlanType != PlanType.Prepaid)
                    return "¡Estamos procesando tu pedido!";
                else
                    return "¡Estamos procesando tu pedido!";
            }
        }

        public override ResultType Result => ResultType.Processing;

        public string Description
        {
            get
            {
                // Non-prepaid plans get the recharge wording, while prepaid plans get the
                // SOS-advance wording.
                if (authenticationManager.AuthenticatedUser.PlanType != PlanType.Prepaid)
                    return "Te confirmaremos por SMS cuando tu recarga esté acreditada.";
                else
                    return "Te confirmaremos por SMS cuando tu adelanto SOS esté acreditado.";
            }
        }
    }
}
