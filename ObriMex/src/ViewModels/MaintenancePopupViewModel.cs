/*
 * Maintenance result popup with fixed Spanish texts saying the feature is being updated and asking
 * the user to try again later.
 */
using ObriMex.Models;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class MaintenancePopupViewModel : ResultViewModel
    {
        public override string Text
        {
            get => "Esta funcionalidad se está actualizando y no se encuentra disponible";
        }

        public override ResultType Result
        {
            get => ResultType.Maintenance;
        }

        public string Description
        {
            get => "Volvé a intentar más tarde. ¡Disculpá la molestia!";
        }
    }
}
