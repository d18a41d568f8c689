/*
 * Full-screen maintenance page with a fixed title and description saying the app is being updated.
 * Its only action, CloseCommand, asks IApplicationManager to close the application.
 */
using ObriMex.Managers;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class MaintenanceViewModel : BaseViewModel
    {
        private IApplicationManager applicationManager;

        /// <summary>
        /// A new Command is created on each read; it closes the app through the injected manager.
        /// </summary>
        public ICommand CloseCommand => new Command(() => applicationManager.CloseApplication());

        public MaintenanceViewModel(IApplicationManager applicationManager) : base(null, null, null, null, null)
        {
            this.applicationManager = applicationManager;
        }

        public string Title
        {
            get => "Estamos actualizando la aplicación ObriMex";
        }

        public string Description
        {
            get => "Volvé más tarde. ¡Disculpá la molestia!";
        }
    }
}
