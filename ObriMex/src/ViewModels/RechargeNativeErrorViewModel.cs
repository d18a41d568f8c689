/*
 * Error result popup for a failed recharge, with a fixed title, the Error result type and a fixed
 * description.
 */
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class RechargeNativeErrorViewModel : ResultViewModel
    {
        public override string Text => "Lo sentimos";

        public override ResultType Result => ResultType.Error;

        public string Description => "No pudimos procesar tu compra.";
    }
}
