// Stand-in for Microsoft.Maui.Essentials' Android platform part (Microsoft.Maui.ApplicationModel.Platform): its
// members take Android types, so they live with the Android stand-in. CurrentActivity is the activity on top of
// the task's stack; permissions are answered by Microsoft.Maui.ApplicationModel.Permissions, so their results need
// nothing here.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        public static Context AppContext { get; private set; }

        public static Activity CurrentActivity => ActivityThread.Top;

        public static void Init(Android.App.Application application) => AppContext = application;

        public static void Init(Activity activity, Bundle bundle) => AppContext ??= activity.ApplicationContext;

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
