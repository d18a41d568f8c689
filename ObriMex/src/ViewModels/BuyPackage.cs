
/*
 * Carries the active and target package names into the confirmation popup.
 */
namespace ObriMex.ViewModels
{
    public class BuyPackage
    {
        public string Active { get; set; }
        public string Buying { get; set; }
    }
}
