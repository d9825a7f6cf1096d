/*
 * Registers and unregisters the device's push token with the notifications service and handles
 * incoming notification payloads. Platform subclasses supply the permission checks and clearing of
 * the notification centre. Two Preferences entries are kept: the latest token received and the
 * token last registered successfully. Unsubscribe relies on the second entry to know what to
 * remove. HandleNotificationAsync always saves the payload first and follows its action URL only
 * on request. Settings calls pass straight through to the service.
 */
using Assistant.Data.Dtos.Notifications;
using Assistant.Data.Entities.Notifications.Metadata;
using Assistant.Extensions;
using Assistant.Handlers.DeepLinks;
using Assistant.Mappers;
using Assistant.Services.Notifications;
using Assistant.Wrappers;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using System;

namespace Assistant.Managers.Notifications;

public abstract class BaseNotificationManager : INotificationsManager
{
    /// <summary>
    /// Preference keys. The first holds the latest token from the platform; the second holds the
    /// token the server accepted last.
    /// </summary>
    private const string FcmTokenKey = "FcmTokenKey";
    private const string LastSubscribedTokenKey = "LastSubscribedTokenKey";

    protected abstract void ClearNotificationsCenter();

    public abstract Task RequestPushNotificationsPermissionAsync();
    
    public abstract Task<PermissionStatus> CheckStatusAsync();

    protected BaseNotificationManager(INotificationsService notificationsService, IUserContext userContext, IDeviceInfo deviceInfo, IDeepLinksHandler deepLinksHandler)
    {
        NotificationsService = notificationsService;
        UserContext = userContext;
        DeviceInfo = deviceInfo;
        DeepLinksHandler = deepLinksHandler;
    }

    protected INotificationsService NotificationsService { get; }
    protected IUserContext UserContext { get; }
    protected IDeviceInfo DeviceInfo { get; }
    protected IDeepLinksHandler DeepLinksHandler { get; }

    /// <summary>
    /// The token is stored before any checks, so it is kept even when there is no user yet or the
    /// value is blank. Failures go to Handle instead of out of this method.
    /// </summary>
    public virtual async Task SubscribeForPushNotificationsAsync(string fcmToken)
    {
        RenrilioLogger.Trace<BaseNotificationManager>();
        try
        {
            SetFcmToken(fcmToken);

            RenrilioLogger.Trace<BaseNotificationManager>("Test push: token:" + fcmToken);
            // No registration is attempted without a non-blank token and a signed-in user id.
            if (string.IsNullOrWhiteSpace(fcmToken) || UserContext.UserId == null)
            {
                RenrilioLogger.Trace<BaseNotificationManager>("Test push: user null");
                return;
            }

            var requestDto = new RegisterNotificationsDto
            {
                Token = fcmToken,
                EmployeeId = UserContext.UserId.Value,
                PhoneNumber = UserContext.PhoneNumber,
                OsType = DeviceInfo.Platform,
                AppVersion = DeviceInfo.AppVersion,
                OsVersion = Microsoft.Maui.Devices.DeviceInfo.VersionString
            };
            RenrilioLogger.Trace<BaseNotificationManager>("Test push: subscribe:" + requestDto.ToString());
            // CancellationToken.None means registration is not tied to the connectivity token.
            await NotificationsService.SubscribeForPushNotificationsAsync(requestDto, CancellationToken.None);
            // This is recorded only after the service call returns without throwing, so a failed
            // registration leaves the previous value in place.
            SetLastSubscribedFcmToken(requestDto.Token);
        }
        catch (Exception ex)
        {
            ex.Handle();
        }
    }

    /// <summary>
    /// The finally block clears both stored tokens on every path: after success, after a caught
    /// error, and after the early return when no token was ever registered.
    /// </summary>
    public virtual async Task UnsubscribeFromPushNotificationsAsync()
    {
        RenrilioLogger.Trace<BaseNotificationManager>();

        try
        {
            var lastFcmToken = GetLastSubscribedFcmToken();
            RenrilioLogger.Trace<BaseNotificationManager>("Test push: UnsubscribeFromPushNotificationsAsync:" + lastFcmToken);
            if (string.IsNullOrWhiteSpace(lastFcmToken))
            {
                return;
            }

            await NotificationsService.UnsubscribeFromPushNotificationsAsync(lastFcmToken, CancellationToken.None);
        }
        catch (Exception ex)
        {
            ex.Handle();
        }
        finally
        {
            RemoveFcmToken();
        }
    }

    /// <summary>
    /// Returns false for a null payload or when navigation is not requested. Otherwise it returns
    /// true only if the payload yields an ActionUrl and the deep-link handler reports success.
    /// </summary>
    public virtual async Task<bool> HandleNotificationAsync(Dictionary<string, string> notificationData, bool shouldNavigate = false)
    {
        if (notificationData is null)
        {
            return false;
        }
        return await SafeExecutionWrapper.WrapAsync(async () =>
        {
            RenrilioLogger.Trace<BaseNotificationManager>();
            // Saving happens before the navigation check, so every non-null payload is saved
            // whether or not it navigates.
            await SaveNotificationAsync(notificationData);
            if (!shouldNavigate)
            {
                return false;
            }
            var notificationEntity = notificationData.GetNotificationEntity();
            return notificationEntity?.ActionUrl is not null && await DeepLinksHandler.HandleAsync(notificationEntity.ActionUrl, true);
        });
    }

    public async Task<NotificationsSettingsEntity> GetNotificationsSettingsAsync() =>
        NotificationsMapper.Map(await NotificationsService.GetNotificationsSettingsAsync());

    public Task UpdateNotificationsSettingsAsync(NotificationsPropertyEntity[] properties) => NotificationsService.UpdateNotificationsSettingsAsync(properties);

    /// <summary>
    /// The base version only traces; overriding subclasses can persist the payload.
    /// </summary>
    public virtual Task SaveNotificationAsync(Dictionary<string, string> notificationData)
    {
        RenrilioLogger.Trace<BaseNotificationManager>();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns null when no token has been stored.
    /// </summary>
    protected string GetFcmToken() => Preferences.Get(FcmTokenKey, null);
    protected void SetFcmToken(string fcmToken) => Preferences.Set(FcmTokenKey, fcmToken);
    
    /// <summary>
    /// Clears both keys, so both the latest and the last registered token are forgotten together.
    /// </summary>
    protected void RemoveFcmToken() {
        Preferences.Remove(LastSubscribedTokenKey);
        Preferences.Remove(FcmTokenKey);
    }

    private string GetLastSubscribedFcmToken() => Preferences.Get(LastSubscribedTokenKey, null);
    private void SetLastSubscribedFcmToken(string fcmToken) => Preferences.Set(LastSubscribedTokenKey, fcmToken);
}
