/*
 * Opens the link carried in a push notification, but only when the user opened the app by touching
 * it. The link item is read from the notification data as JSON and passed to LinkeableItemsHelper
 * together with the navigation service.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using Newtonsoft.Json;

namespace ObriMex.Managers
{
	public class PushNotificationsMessagingManager : IPushNotificationsMessagingManager
    {
        public PushNotificationsMessagingManager(INavigationService navigationService)
		{
			this.navigationService = navigationService;
		}

		private readonly INavigationService navigationService;


		public async Task HandlePushNotification(bool notificationOpenedByTouch, PushNotification pushNotification)
		{
			if (notificationOpenedByTouch)
			{
				// La app se abrio por tocar la notificación
				await ProcessPushNotification(pushNotification);
			}
		}

		private async Task ProcessPushNotification(PushNotification pushNotification)
		{
			// Si hay data en la notificación
			if (pushNotification.Data != null && pushNotification.Data.ContainsKey(PushNotificationDataHelper.Item))
			{
				// Buscamos al item linkeable
				LinkeableItem item = JsonConvert.DeserializeObject<LinkeableItem>(pushNotification.Data[PushNotificationDataHelper.Item]);
				// This step is reached only when Data is non-null and holds the
				// PushNotificationDataHelper.Item key; otherwise nothing happens.
				await LinkeableItemsHelper.HandleLink(navigationService, item);
			}
		}
    }
}
