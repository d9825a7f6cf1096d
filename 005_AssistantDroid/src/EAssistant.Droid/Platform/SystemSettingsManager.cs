/*
 * Opens the system location settings screen.
 */
using Android.Content;
using Android.Provider;
using Assistant.Managers;
using Microsoft.Maui.ApplicationModel;

namespace Assistant.Droid.Platform
{
    public class SystemSettingsManager : ISystemSettingsManager
    {
        public void Launch()
        {
            var intent = new Intent(Settings.ActionLocationSourceSettings);
            // Needed because the activity starts from the application context, which is not an
            // activity.
            intent.AddFlags(ActivityFlags.NewTask);
            Microsoft.Maui.ApplicationModel.Platform.AppContext.StartActivity(intent);
        }
    }
}
