/*
 * Adds nothing to BaseViewModel; its constructor only calls the base constructor.
 */
namespace ObriMex.ViewModels
{
    public class StoreViewModel : BaseViewModel
    {
        public StoreViewModel() : base()
        {
        }
    }
}
