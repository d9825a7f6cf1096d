/*
 * Relays app lifecycle transitions to subscribers: callers invoke the Raise methods, which log a
 * trace and fire the matching event. Only entering the background records a timestamp, and
 * returning to the foreground leaves it unchanged.
 */
using System;
using RENRILIO.Extensions;
using RENRILIO.Reporting;

namespace RENRILIO.Application;

public class BackgroundService : IBackgroundService
{
    public event EventHandler DidEnterBackground;
    public event EventHandler WillEnterForeground;

    public DateTimeOffset? DidEnterBackgroundTimestamp { get; private set; }

    public void RaiseDidEnterBackground()
    {
        RenrilioLogger.Trace<BackgroundService>();
        
        // The timestamp is set before the event fires, so handlers reading
        // DidEnterBackgroundTimestamp see the new value.
        DidEnterBackgroundTimestamp = DateTimeOffset.Now;
        DidEnterBackground?.Invoke(this, System.EventArgs.Empty);
    }

    public void RaiseWillEnterForeground()
    {
        RenrilioLogger.Trace<BackgroundService>();
        
        WillEnterForeground?.Invoke(this, System.EventArgs.Empty);
    }
}
