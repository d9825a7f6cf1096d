/*
 * A contract for an activity that runs an action and awaits the activity result that follows.
 */
using System;
using System.Threading.Tasks;
using RENRILIO.UI.Platforms.Droid.EventArgs;

namespace RENRILIO.UI.Platforms.Droid.Views.Activities
{
    public interface IActivityWithResult
    {
        Task<ActivityResultEventArgs> WaitForResultAsync(Action actionWithResult);
    }
}
