/*
 * MvvmCross start activity that initialises the MAUI platform and then closes itself when it is
 * not the root of its task, that is, when it is launched into a task that already holds
 * activities.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Platforms.Android.Views;

namespace RENRILIO.UI.Platforms.Droid.Views.Activities
{
    public abstract class RenrilioSplashScreen : MvxStartActivity
    {
        protected RenrilioSplashScreen(int layoutResourceId) : base(layoutResourceId) { }

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);
            Microsoft.Maui.ApplicationModel.Platform.Init(this, bundle);

            if (!IsTaskRoot)
            {
                Finish();
            }
        }
    }
}
