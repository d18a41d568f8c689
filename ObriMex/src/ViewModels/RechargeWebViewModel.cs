/*
 * Gives a web view the recharge page address and a script read from storage. Both are recomputed
 * on every access.
 */
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RechargeWebViewModel : BaseViewModel
    {
        private ISettings settings { get; set; }
        private IFileStorage fileStorage { get; set; }
        public string RechargeUrl
        {
            get
            {
                // Built by the configured recharge wrapper from the signed-in user's mobile phone
                // and token.
                return settings.WebWrappers.RechargeWrapper.GetCompleteUrl(authenticationManager.AuthenticatedUser.MobilePhone, authenticationManager.AuthenticatedUser.Token);
            }
        }
        public string Script
        {
            get
            {
                   // Blocks the calling thread until recharge.js has been read.
                   return fileStorage.ReadAsString("recharge.js").GetAwaiter().GetResult();
            }
        }

        public RechargeWebViewModel(ISettings settings, IFileStorage fileStorage) : base(null, null, null, null, null)
        {
            this.settings = settings;
            this.fileStorage = fileStorage;
        }
    }
}
