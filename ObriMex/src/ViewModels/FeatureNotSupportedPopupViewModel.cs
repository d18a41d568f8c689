/*
 * Error-style result popup shown when a feature needs a newer app version. Its update command
 * opens the store page for the running platform and then closes the popup.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace ObriMex.ViewModels
{
    public class FeatureNotSupportedPopupViewModel : ResultViewModel
    {
        readonly ISettings settings;

        public override string Text => "Lo sentimos";

        public override ResultType Result => ResultType.Error;

        public string Description => "Actualizá tu version de Mi Cybeno para ver este contenido";

        public IAsyncCommand UpdateCommand => new AsyncCommand(NavigateToStoreAsync);

        public FeatureNotSupportedPopupViewModel(ISettings settings)
        {
            this.settings = settings;
        }

        private async Task NavigateToStoreAsync()
        {
            await TryExecute(async () =>
            {
                // Any platform other than Android gets the iOS store address. The URI is opened on
                // the main thread, and CloseCommand runs right after that is scheduled, without
                // waiting for it.
                bool isAndroid = Device.RuntimePlatform == Device.Android;
                ExecuteOnMainThread(() =>
                {
                    Device.OpenUri(new Uri(isAndroid ? settings.Stores.Android : settings.Stores.iOS));
                });
                CloseCommand.Execute(null);
            });
        }
    }
}
