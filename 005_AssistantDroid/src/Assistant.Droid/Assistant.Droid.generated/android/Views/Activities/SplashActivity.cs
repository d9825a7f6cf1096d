/*
 * Splash activity for SplashViewModel that shows the splash layout and sets Application.IsAppAlive
 * to true as soon as an instance is constructed.
 */
using Android.App;
using Android.Content.PM;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.Login;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Activities
{
    [Activity(NoHistory = false, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.Splash")]
    public class SplashActivity : AssistantBaseActivity<SplashViewModel>
    {
        public SplashActivity() : base(Resource.Layout.activity_splash_screen)
        {
            Application.IsAppAlive = true;
        }
    }
}
