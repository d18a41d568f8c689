using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Repositories;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Managers
{
	public class PushNotificationsTokenManager : IPushNotificationsTokenManager
    {
        private readonly IPushNotificationsService service;
        private readonly IPushNotifications pushNotifications;
        private readonly IAppPreferences appPreferences;
		private readonly IUserRepository userRepository;

        public PushNotificationsTokenManager(IPushNotifications pushNotifications, IPushNotificationsService service, IAppPreferences appPreferences, IUserRepository userRepository)
		{
			this.pushNotifications = pushNotifications;
            this.service = service;
			this.appPreferences = appPreferences;
			this.userRepository = userRepository;
		}

		public event EventHandler<PushNotificationEventParam> OnNotification;

        
		/// <summary>
		/// Obtiene el token almacenado en el dipositivo
		/// </summary>
		/// <returns>Token actual</returns>
		public string GetTokenInPreferences()
		{
			// A whitespace-only stored token is returned as empty.
			if (string.IsNullOrWhiteSpace(appPreferences.PushNotificationsToken))
			{
				return string.Empty;
			}

			return appPreferences.PushNotificationsToken;
		}
        
        /// <summary>
		/// Registra el token en Cybeno
		/// </summary>
		public async Task RegisterToken(string mobilePhone)
		{
			// Nothing is sent while no token is stored.
			if (!string.IsNullOrWhiteSpace(appPreferences.PushNotificationsToken))
			{
				await service.AddOrUpdateToken(mobilePhone, appPreferences.PushNotificationsToken, App.Version, App.OS);
			}
		}

		/// <summary>
		/// Guarda y registra el token recibido por el servicio de push notifications.
		/// </summary>
		public void SaveAndRegisterToken(string token)
		{
			// A new token is kept when it differs from the stored one.
			if (!string.IsNullOrWhiteSpace(token) && token != appPreferences.PushNotificationsToken)
			{
				appPreferences.PushNotificationsToken = token;

				// The user gets the token if it differs from its own. Registration runs before the user
				// is saved, in a background task, so a failed registration skips the save.
				if (App.CurrentUser != null && App.CurrentUser.PushNotificationsToken != token)
				{
					App.CurrentUser.PushNotificationsToken = token;
					Task.Run(async () =>
					{
						await RegisterToken(App.CurrentUser.MobilePhone);
						await userRepository.UpdateUser(App.CurrentUser);
					});
				}
			}
		}
    }

}
