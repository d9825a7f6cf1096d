/*
 * Launcher splash screen that reads the launching intent for push-notification extras and https
 * deep links on a background task. When the intent brought an existing task to the front, a deep
 * link is handled at once and the activity finishes. On a cold start the link is kept in
 * _launchHint for startup. OnCreate, OnResume and GetAppStartHint share _launchHint and
 * _launchNotificationData through TryGetPushNotificationData. GetAppStartHint hands the hint to
 * startup and first saves any notification data. The notifications manager is resolved lazily and
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Assistant.Droid.Extensions;
using Assistant.Extensions;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers.Notifications;
using Assistant.Wrappers;
using RENRILIO.IoC.Abstract;
using RENRILIO.Localization.Facades;
using RENRILIO.UI.Platforms.Droid.Attributes;
using RENRILIO.UI.Platforms.Droid.Views.Activities;
using RENRILIO.UI.Platforms.Droid.Views.Activities.Flags;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Base;
using Environment = System.Environment;
using Task = System.Threading.Tasks.Task;

namespace Assistant.Droid.Views.Activities
{
    [Activity(MainLauncher = true, Theme = "@style/Theme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : RenrilioSplashScreen
    {
        private Dictionary<string, string> _launchHint;
        private Dictionary<string, string> _launchNotificationData;
        private INotificationsManager _notificationsManager;

        public SplashScreen() : base(Resource.Layout.activity_splash_screen)
        {
        }

        private INotificationsManager NotificationsManager => GetNotificationManager();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SafeExecutionWrapper.WrapAsync(async () =>
            {
                await Task.Run(() =>
                {
                    // Runs first so the push fields are filled. If the intent also has an https
                    // scheme and was not brought to front, the deep-link hint below replaces the
                    // push hint.
                    var notificationDataFlag = TryGetPushNotificationData();

                    if (Intent?.Scheme == "https")
                    {
                        // Decodes percent escapes in the link, so %2F becomes /.
                        var navigateToUrl = Uri.UnescapeDataString(Intent?.Data?.ToString());
                        // BroughtToFront means the app was already running, so the link is handled
                        // now instead of through the startup hint.
                        if (Intent.Flags.HasFlag(ActivityFlags.BroughtToFront))
                        {
                            // TryResolve leaves the handler null if it is not registered yet. A
                            // resolve is then attempted only when the check for all three
                            // registrations returns true. HandleAsync is not awaited in either
                            // branch.
                            BaseCompositionRoot.Container.TryResolve<IDeepLinksHandler>(out var deepLinksHandler);
                            if (deepLinksHandler == null)
                            {
                                if (BaseCompositionRoot.Container.EnsureWhenAllRegistered(
                                    typeof(IDeepLinksHandler),
                                    typeof(ILocalizationFacade),
                                    typeof(INotificationsManager)))
                                {
                                    deepLinksHandler = BaseCompositionRoot.Container.Resolve<IDeepLinksHandler>();
                                    deepLinksHandler?.HandleAsync(navigateToUrl, true);
                                }
                            }
                            else
                            {
                                deepLinksHandler.HandleAsync(navigateToUrl, true);
                            }
                        }
                        else
                        {
                            // Cold start: the flag and decoded URL travel to startup through
                            // GetAppStartHint.
                            _launchHint = new Dictionary<string, string>
                            {
                                { nameof(AssistantLaunchFlags.LaunchFromDeepLink), bool.TrueString },
                                { nameof(AssistantLaunchFlags.NormalizedUrlToNavigate), navigateToUrl }
                            };
                        }
                    }

                    // When other activities already sit below this one in the task, the
                    // notification is handled immediately. Otherwise it stays in
                    // _launchNotificationData and is saved in GetAppStartHint.
                    if (!IsTaskRoot && notificationDataFlag)
                    {
                        NotificationsManager?.HandleNotificationAsync(_launchNotificationData, true);
                    }

                    // Finish is marshalled to the main thread because this code runs inside
                    // Task.Run. It closes the splash so the screen already in front stays visible.
                    MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        if (Intent?.Flags.HasFlag(ActivityFlags.BroughtToFront) == true)
                        {
                            Finish();
                        }
                    });
                    
                });
            });
        }

        protected override void OnResume()
        {
            // Re-reads the current intent's extras before the base resume logic runs.
            TryGetPushNotificationData();
            base.OnResume();
        }
        protected override object GetAppStartHint(object hint = null)
        {
            // Persists the notification data before startup receives the hint. The save is not
            // awaited.
            if (_launchNotificationData != null)
            {
                NotificationsManager?.SaveNotificationAsync(_launchNotificationData);
            }

            return _launchHint;
        }
        /// <summary>
        /// Caches the result only when it is non-null. A failed resolve leaves the field null, so
        /// the next call tries again.
        /// </summary>
        private INotificationsManager GetNotificationManager()
        {
            if (_notificationsManager != null)
            {
                return _notificationsManager;
            }

            BaseCompositionRoot.Container.TryResolve(out _notificationsManager);

            return _notificationsManager;
        }
        private bool TryGetPushNotificationData()
        {
            // Treats the intent as a push launch when either the LaunchFromPush key or a "url" key
            // is present in the extras.
            var pushNotificationFlag = Intent?.Extras?.ContainsKey(nameof(AssistantLaunchFlags.LaunchFromPush)) == true
                || Intent?.Extras?.ContainsKey("url") == true;

            if (!pushNotificationFlag)
            {
                return false;
            }

            // When the extras yield no data, the method returns false and leaves _launchHint as it
            // was.
            _launchNotificationData = Intent?.Extras?.GetNotificationData();

            if (_launchNotificationData == null)
            {
                return false;
            }

            // Copies the notification data and adds LaunchFromPush set to "True", which is the
            // result of true.ToString(). Any earlier hint is replaced.
            _launchHint = new Dictionary<string, string>(_launchNotificationData)
            {
                [nameof(AssistantLaunchFlags.LaunchFromPush)] = true.ToString()
            };

            return pushNotificationFlag;
        }
    }
}
