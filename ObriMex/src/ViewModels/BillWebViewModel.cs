/*
 * Supplies the bill web view with its page address and a script: the address comes from the bill
 * wrapper in settings with the signed-in user's phone and token, and the script is the bill.js
 * text from file storage.
 */
using ObriMex.Managers;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class BillWebViewModel : BaseViewModel
    {
        private ISettings settings { get; set; }
        private IFileStorage fileStorage { get; set; }

        public string BillUrl
        {
            get
            {
                return settings.WebWrappers.BillWrapper.GetCompleteUrl(authenticationManager.AuthenticatedUser.MobilePhone, authenticationManager.AuthenticatedUser.Token);
            }
        }

        public string Script
        {
            get
            {
                // Blocks on the asynchronous read and rereads the file on every get.
                return fileStorage.ReadAsString("bill.js").GetAwaiter().GetResult();
            }
        }

        public BillWebViewModel(ISettings settings, IFileStorage fileStorage) : base()
        {
            this.settings = settings;
            this.fileStorage = fileStorage;
        }
    }
}
