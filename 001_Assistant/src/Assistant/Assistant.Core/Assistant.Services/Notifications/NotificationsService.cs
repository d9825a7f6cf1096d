/*
 * Manages push-notification registration and notification settings through REST calls. Subscribing
 * posts the registration DTO to a URL built from the device id, and an UnauthorizedException there
 * is logged rather than thrown. Unsubscribing deletes by FCM token. Settings are read with the
 * device header and written as a PATCH whose JSON object is built from name/value properties. The
 * unsubscribe and settings-update calls pass failure responses to ReturnApiExceptionAsync and read
 * nothing on success.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Notifications;
using Assistant.Data.Dtos.Notifications.Metadata;
using Assistant.Data.Entities.Notifications.Metadata;
using Assistant.Common;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System.Text;

namespace Assistant.Services.Notifications
{
    /// <inheritdoc cref="INotificationsService" />
    public class NotificationsService : RenrilioRestService, INotificationsService
    {
        /// <inheritdoc />
        public async Task SubscribeForPushNotificationsAsync(RegisterNotificationsDto registerNotificationsDto,
            CancellationToken cancellationToken = default)
        {
            RenrilioLogger.Trace<NotificationsService>();

            try
            {
                // The device id is taken from the "s-device" entry of the shared header set and
                // placed in the URL rather than sent as a header.
                var url = RestResources.PushNotifications.Register(RequestHeadersConstants.DeviceIdRequestHeader["s-device"]);
                var httpContent = new StringContent(JsonConvert.SerializeObject(registerNotificationsDto), Encoding.UTF8, "application/json");
                var response = await RestClient.SendAsync(HttpMethod.Post, url, httpContent, cancellationToken);
                // Checks for a success status. The catch below handles only UnauthorizedException,
                // so other failures still reach the caller.
                response.EnsureSuccessResponse();
            }

            catch (UnauthorizedException)
            {
                // The exception is swallowed here, so the method completes normally when the
                // request is unauthorized.
                RenrilioLogger.Warn<NotificationsService>("Unauthorized exception occured during the subscribe for push notifications");
            }
        }

        /// <inheritdoc />
        public async Task UnsubscribeFromPushNotificationsAsync(string fcmToken, CancellationToken cancellationToken = default)
        {
            RenrilioLogger.Trace<NotificationsService>();

            var url = RestResources.PushNotifications.Delete(fcmToken);
            var response = await RestClient.SendAsync(HttpMethod.Delete, url, cancellationToken: cancellationToken);
            // Success responses are not read, and only failures go through ReturnApiExceptionAsync
            // with ErrorDto.
            if (!response.IsSuccessStatusCode)
            {
                await response.ReturnApiExceptionAsync<ErrorDto>();
            }
        }

        public async Task<NotificationsSettingsDto> GetNotificationsSettingsAsync(CancellationToken cancellationToken = default)
        {
            RenrilioLogger.Trace<NotificationsService>();

            var url = RestResources.PushNotifications.GetNotificationsSettings;
            var response = await RestClient.SendAsync(HttpMethod.Get, url, RequestHeadersConstants.DeviceIdRequestHeader, 
                cancellationToken: cancellationToken);
            return await response.ReturnResultAsync<NotificationsSettingsDto, ErrorDto>();
        }

        public async Task UpdateNotificationsSettingsAsync(NotificationsPropertyEntity[] properties, CancellationToken cancellationToken = default)
        {
            RenrilioLogger.Trace<NotificationsService>();

            var url = RestResources.PushNotifications.UpdateNotificationsSettings;

            // Flattens the properties into one JSON object keyed by name. For example, names
            // "sound" and "vibration" with values true and false become
            // {"sound":true,"vibration":false}, and an empty array sends {}.
            var requestData = new Dictionary<string, object>();

            properties.ForEach(property => 
            {
                // Dictionary.Add throws ArgumentException if two properties share a name, and this
                // happens before any request is sent.
                requestData.Add(property.Name, property.Value);
            });

            var json = new StringContent(JsonConvert.SerializeObject(requestData), Encoding.UTF8, "application/json");

            var response = await RestClient.SendAsync(HttpMethod.Patch, url, RequestHeadersConstants.DeviceIdRequestHeader, 
                json, cancellationToken);

            if (!response.IsSuccessStatusCode)
            {
                await response.ReturnApiExceptionAsync<ErrorDto>();
            }
        }
    }
}
