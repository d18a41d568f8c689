/*
 * Result popup for a failed purchase, with the Error result type and fixed Spanish title and
 * description. Both texts branch on the authenticated user's plan type, so AuthenticatedUser must
 * be set when they are read, but both branches give the same string.
 */
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public class BuyPackageErrorViewModel : ResultViewModel
    {
        public override string Text
        { 
            get => authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid ?
                "No pudimos realizar la compra" : 
                "No pudimos realizar la compra";
        }

        public override ResultType Result
        {
            get => ResultType.Error;
        }

        public string Description
        { 
            get => authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid ? 
                "Lo sentimos. Ocurrió un error inesperado. Por favor, intentalo más tarde." :
                "Lo sentimos. Ocurrió un error inesperado. Por favor, intentalo más tarde.";
        }
    }
}
