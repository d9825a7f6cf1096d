/*
 * Declares push notification handling: requesting and checking permission, subscribing with a
 * token and unsubscribing, and saving or handling incoming data passed as string dictionaries. It
 * also reads and updates settings. HandleNotificationAsync returns a bool, with shouldNavigate
 * defaulting to false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Notifications.Metadata;
using Microsoft.Maui.ApplicationModel;

namespace Assistant.Managers.Notifications;

public interface INotificationsManager
{
    Task RequestPushNotificationsPermissionAsync();

    Task SubscribeForPushNotificationsAsync(string fcmToken);

    Task UnsubscribeFromPushNotificationsAsync();

    Task SaveNotificationAsync(Dictionary<string, string> notificationData);

    Task<bool> HandleNotificationAsync(Dictionary<string, string> notificationData, bool shouldNavigate = false);

    Task<NotificationsSettingsEntity> GetNotificationsSettingsAsync();

    Task UpdateNotificationsSettingsAsync(NotificationsPropertyEntity[] properties);

    Task<PermissionStatus> CheckStatusAsync();
}
