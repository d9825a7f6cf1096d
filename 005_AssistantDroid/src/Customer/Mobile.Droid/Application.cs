/*
 * Android application class that readies shared services before the base MvvmCross startup runs.
 * OnCreate first points the shared container at MvvmCross IoC and sets up image loading, dialogs
 * and Firebase. It then starts the base and finally creates the notification channel. Started and
 * Stopped attach and detach a handler that reports unhandled Android exceptions to App Center.
 * ReInitApp restarts the app from the splash screen on a cleared task.
 */
using System;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using RENRILIO.IoC;
using RENRILIO.IoC.Abstract;
using RENRILIO.Platforms.Droid;
using FFImageLoading;
using FFImageLoading.Config;
using FFImageLoading.Drawables;

namespace Assistant.Droid
{
    [Application]
    public class Application : RenrilioAndroidApplication<Setup, App>
    {
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public static bool IsAppAlive { get; set; }

        public override void OnCreate()
        {
            // This must run first, because the dialog factory below and Setup's registrations go
            // through BaseCompositionRoot.Container. The lambda reads Mvx.IoCProvider only when it
            // is invoked, not now.
            BaseCompositionRoot.SetContainer(new MvvmCrossIoCProvider(() => MvvmCross.Mvx.IoCProvider));

            // The timeouts of 40 for reading and for headers apply to images loaded through
            // ImageService.Instance.
            ImageService.Instance.Initialize(new Configuration
            {
                HttpReadTimeout = 40,
                HttpHeadersTimeout = 40
            });

            UserDialogs.Init(this);
            // The factory resolves the current top activity on each call, so dialogs attach to
            // whichever activity is in front rather than one captured at startup.
            UserDialogs.Instance = new Platform.AssistantUserDialogsImpl(() => BaseCompositionRoot.Container.Resolve<MvvmCross.Platforms.Android.IMvxAndroidCurrentTopActivity>().Activity);

            Firebase.FirebaseApp.InitializeApp(Context);

            base.OnCreate();

            CreateNotificationChannel();
        }

        public override void Started()
        {
            base.Started();
            // The handler is added in Started and removed in Stopped. Exceptions are therefore
            // reported only between the two calls, and a Stopped and Started pair does not
            // subscribe it twice.
            AndroidEnvironment.UnhandledExceptionRaiser += UnhandledExceptionHandler;
        }

        public override void Stopped()
        {
            AndroidEnvironment.UnhandledExceptionRaiser -= UnhandledExceptionHandler;
            base.Stopped();
        }

        public static void ReInitApp()
        {
            // Starting from the application context requires NewTask. ClearTask discards the
            // existing activity stack, so the app runs again from SplashActivity.
            Intent intent = new(Context, typeof(Views.Activities.SplashActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            Context.StartActivity(intent);
        }

        protected override string AppCenterAppSecret => Environment.AppEnvironment.Default.AppCenterAppSecretDroid;

        private void UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e)
        {
            Microsoft.AppCenter.Crashes.Crashes.TrackError(e.Exception);
        }

        private void CreateNotificationChannel()
        {
            // Notification channels exist only from Android 8.0 (BuildVersionCodes.O); on older
            // versions this method does nothing.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {

                NotificationChannel channel = new
                ("assistant_notification_channel", GetString(Resource.String.assistant), NotificationImportance.Max);
                channel.EnableVibration(true);
                ((NotificationManager)GetSystemService(NotificationService))?.CreateNotificationChannel(channel);
            }
        }
    }
}
