/*
 * Adds Android-specific push notification handling on top of the shared notification manager. The
 * permission request path runs only when Google Play services are available. It asks for the
 * notification permission through the current top activity when it is not yet granted, then gets
 * the Firebase messaging token and subscribes with it. Unsubscribing removes the notifications
 * already shown before the shared unsubscribe runs. The permission status treats devices below API
 * level 33 as granted.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Extensions;
using Assistant.Droid.Extensions;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers;
using Assistant.Managers.Notifications;
using Assistant.Services.Notifications;
using RENRILIO;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using Firebase.Messaging;
using Java.IO;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Platforms.Android;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Application = Android.App.Application;

namespace Assistant.Droid.Platform
{
    public class DroidNotificationsManager : BaseNotificationManager
    {
        private readonly IMvxAndroidCurrentTopActivity _topActivity;

        public DroidNotificationsManager(INotificationsService notificationsService,
            IUserContext userContext,
            IDeviceInfo deviceInfo,
            IDeepLinksHandler deepLinksHandler,
            IMvxAndroidCurrentTopActivity topActivity) : base(
            notificationsService,
            userContext,
            deviceInfo,
            deepLinksHandler)
        {
            _topActivity = topActivity;
        }

        public override async Task RequestPushNotificationsPermissionAsync()
        {
            RenrilioLogger.Trace<DroidNotificationsManager>("RequestPushNotificationsPermissionAsync");
            // Without Play services there is no permission request, no token and no subscription;
            // the availability check reports the reason to crash tracking.
            if (IsPlayGooglEnabled())
            {
                // The subscription below goes ahead whatever the user answered to this request.
                await RequestPermissions();
                var tokenResult = await Firebase.Messaging.FirebaseMessaging.Instance.GetToken();
                // The token is subscribed only when it comes back as a Java object whose string
                // form is not null.
                var token = tokenResult as Java.Lang.Object;
                if (token != null && token.ToString() != null)
                {
                    await SubscribeForPushNotificationsAsync(token.ToString());
                }                
            }
        }
        
        internal static bool IsPlayGooglEnabled()
        {
            var googleInstance = GoogleApiAvailability.Instance;
            int resultCode = googleInstance.IsGooglePlayServicesAvailable(Application.Context);

            if (resultCode == ConnectionResult.Success)
            {
                return true;
            }

            var errorString = "GooglePlayService is not available";
            
            // The more specific text from Play services is used only for errors the user can
            // resolve; otherwise a generic message is tracked.
            if (googleInstance.IsUserResolvableError(resultCode))
            {
                errorString = googleInstance.GetErrorString(resultCode);
            }

            Crashes.TrackError(new Exception(errorString));
            
            return false;
        }

        public override Task UnsubscribeFromPushNotificationsAsync()
        {
            RenrilioLogger.Trace<DroidNotificationsManager>("UnsubscribeFromPushNotificationsAsync");
            // Shown notifications are removed before the base unsubscribe, so none remain from the
            // old subscription.
            ClearNotificationsCenter();
            return base.UnsubscribeFromPushNotificationsAsync();
        }


        public override async Task<PermissionStatus> CheckStatusAsync()
        {
            PermissionStatus result;
            // check
            if ((int)Android.OS.Build.VERSION.SdkInt < 33)
            {
                result = PermissionStatus.Granted;
            }
            else
            {
                var value = Application.Context.CheckSelfPermission(Manifest.Permission.PostNotifications);
                result = value switch
                {
                    Permission.Granted => PermissionStatus.Granted,
                    Permission.Denied => PermissionStatus.Denied
                };
                
            }
            return result;
        }

        protected override void ClearNotificationsCenter()
        {
            NotificationManager.FromContext(Application.Context)?.CancelAll();
        }

        private async Task RequestPermissions()
        {
            var notiPermission = new[]
            {
                Manifest.Permission.PostNotifications
            };

            //  request
            if (Application.Context.CheckSelfPermission(Manifest.Permission.PostNotifications) !=
                Permission.Granted)
            {
                // Waits until the top activity receives the permission result; request code 0 is
                // passed to the activity.
                await _topActivity.Activity.WaitForPermissionsResultAsync(() =>
                    _topActivity.Activity.RequestPermissions(notiPermission, 0));
            }
        }
    }
}
