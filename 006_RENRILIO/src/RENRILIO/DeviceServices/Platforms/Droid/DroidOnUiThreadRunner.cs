/*
 * Android runner that posts each action to the main looper's handler and returns at once without
 * waiting for the action to run.
 */
using Android.OS;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Extensions;

namespace RENRILIO.DeviceServices.Platforms.Droid;

public class OnUiThreadRunner : OnUiThreadRunnerBase
{
    public override void Run(Action action)
    {
        action.ThrowIfNull(nameof(action));
        var handler = new Handler(Looper.MainLooper!);
        handler.Post(action);
    }
}
