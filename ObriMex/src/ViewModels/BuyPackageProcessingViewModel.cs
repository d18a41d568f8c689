/*
 * Result popup shown after a purchase request, with the Processing result type. The title and
 * description say the purchase is being processed and that an SMS will confirm the credit. They
 * read AuthenticatedUser's plan type, and both branches give the same text.
 */
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public class BuyPackageProcessingViewModel : ResultViewModel
    {
        public override string Text
        { 
            get => authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid ?
                "Estamos procesando tu compra" :
                "Estamos procesando tu compra";
        }

        public override ResultType Result
        {
            get => ResultType.Processing;
        }

        public string Description
        { 
            get => authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid ? 
                "Te confirmaremos por SMS cuando tu paquete esté acreditado." : 
                "Te confirmaremos por SMS cuando tu paquete esté acreditado.";
        }
    }
}
