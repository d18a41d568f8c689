/*
 * Processing result shown after a plan change is submitted. Its description comes from a shared
 * formatted message instead of being built here.
 */
namespace ObriMex.ViewModels
{
    using ObriMex.Models;
    using ObriMex.Utils;
    using Xamarin.Forms;

    public class ChangePlanOkViewModel : ResultViewModel
    {
        public override string Text => "¡Estamos procesando tu solicitud!";

        public override ResultType Result => ResultType.Processing;

        public FormattedString Description => Messages.ChangePlan.ProcessingDescription;
    }
}
