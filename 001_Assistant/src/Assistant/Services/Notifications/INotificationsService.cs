/*
 * Declares push notification management: subscribing with registration data, unsubscribing by
 * fcmToken, and reading or updating notification settings. Updates take entity-typed properties,
 * while reads return a settings DTO. Each method's cancellation token is optional.
 */
using Assistant.Data.Dtos.Notifications;
using Assistant.Data.Dtos.Notifications.Metadata;
using Assistant.Data.Entities.Notifications.Metadata;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services.Notifications;

public interface INotificationsService
{
    Task SubscribeForPushNotificationsAsync(RegisterNotificationsDto registerNotificationsDto, CancellationToken cancellationToken = default);

    Task UnsubscribeFromPushNotificationsAsync(string fcmToken, CancellationToken cancellationToken = default);

    Task<NotificationsSettingsDto> GetNotificationsSettingsAsync(CancellationToken cancellationToken = default);

    Task UpdateNotificationsSettingsAsync(NotificationsPropertyEntity[] properties, CancellationToken cancellationToken = default);
}
