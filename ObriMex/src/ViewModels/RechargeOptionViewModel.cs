/*
 * Bindable recharge option with a numeric Amount used to sort options, a Code that
 * RechargeNativeViewModel sends as the recharge amount when the option is chosen, a Gift text, and
 * a Selected flag that gets switched off when a typed amount is used.
 */
namespace ObriMex.ViewModels
{
    public class RechargeOptionViewModel : BaseViewModel
    {
        string code;
        public string Code
        {
            get => code;
            set => SetPropertyValue(ref code, value);
        }

        bool selected;
        public bool Selected
        {
            get => selected;
            set => SetPropertyValue(ref selected, value);
        }

        double amount;
        public double Amount
        {
            get => amount;
            set => SetPropertyValue(ref amount, value);
        }

        string gift;
        public string Gift
        {
            get => gift;
            set => SetPropertyValue(ref gift, value);
        }

        public RechargeOptionViewModel() : base() { }
    }
}
