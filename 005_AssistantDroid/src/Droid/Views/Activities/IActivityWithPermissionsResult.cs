/*
 * Lets callers run an action and await the permissions result that follows it.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Assistant.Droid.EventArgs;

namespace Assistant.Droid.Views.Activities
{
    public interface IActivityWithPermissionsResult
    {
        Task<ActivityPermissionsResultEventArgs> WaitForPermissionsResultAsync(Action actionWithPermissionsResult);
    }
}
