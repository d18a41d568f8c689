/*
 * Fixed error result for a failed plan-change request, with a static retry-later message and no
 * commands of its own.
 */
namespace ObriMex.ViewModels
{
    using ObriMex.Models;

    public class ChangePlanErrorViewModel : ResultViewModel
    {
        public override string Text => "Lo sentimos";

        public override ResultType Result => ResultType.Error;

        public string Description => "No pudimos completar tu solicitud. Por favor, intentalo más tarde.";
    }
}
