/*
 * Extension that lets any Activity wait for a permissions result. The actual waiting is delegated
 * to activities that implement IActivityWithPermissionsResult.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Assistant.Droid.EventArgs;
using Assistant.Droid.Views.Activities;
using RENRILIO.Extensions;

namespace Assistant.Droid.Extensions
{
    public static class ActivityExtensions
    {
        public static Task<ActivityPermissionsResultEventArgs> WaitForPermissionsResultAsync(this Activity activity, Action actionWithPermissionsResult)
        {
            // Any other activity gets an InvalidOperationException routed through ThrowThenHandle,
            // with a task already completed with null args supplied as the fallback.
            if (activity is not IActivityWithPermissionsResult activityWithPermissionsResult)
            {
                return new InvalidOperationException("Activity that does not implement IActivityWithPermissionsResult cannot wait for permissions result").ThrowThenHandle(Task.FromResult(default(ActivityPermissionsResultEventArgs)));
            }

            return activityWithPermissionsResult.WaitForPermissionsResultAsync(actionWithPermissionsResult);
        }
    }
}
