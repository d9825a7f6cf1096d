/*
 * Creates, subscribes and starts a System.Timers timer in one call, and tears one down by
 * stopping, unsubscribing and disposing it. The same handler must be passed to DisposeTimer for
 * the unsubscribe to take effect; a null timer is ignored.
 */
using System.Timers;
using Timer = System.Timers.Timer;

namespace Assistant.Extensions;

public static class TimerExtensions
{
public static Timer CreateAndStart(
double interval,
ElapsedEventHandler elapsedEventHandler,
bool autoReset = false)
{
    var timer = new Timer(interval)
    {
        AutoReset = autoReset,
    };

    timer.Elapsed += elapsedEventHandler;

    timer.Start();

    return timer;
}

public static void DisposeTimer(this Timer timer, ElapsedEventHandler elapsedEventHandler)
{
    if (timer == null)
    {
        return;
    }

    timer.Stop();
    timer.Elapsed -= elapsedEventHandler;
    timer.Dispose();
}
}
