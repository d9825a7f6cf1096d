/*
 * Contract for raising and observing background and foreground transitions, plus the time of the
 * latest background entry.
 */
using System;

namespace RENRILIO.Application;

public interface IBackgroundService
{
    event EventHandler DidEnterBackground;
    event EventHandler WillEnterForeground;
    DateTimeOffset? DidEnterBackgroundTimestamp { get; }
    void RaiseDidEnterBackground();
    void RaiseWillEnterForeground();
}
