/*
 * Contract exposing when synchronization last succeeded and an event raised when that time
 * changes.
 */
using System;

namespace RENRILIO.Application;

public interface ISynchronizationContext
{
    event EventHandler<DateTimeOffset?> SynchronizationTimestampChanged;
        
    DateTimeOffset? LastSuccessfulSynchronizationTimestamp { get; }
        
    void SetSynchronizationIsSuccessful();
}
