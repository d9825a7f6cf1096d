/*
 * Records the time of the last successful synchronization in MAUI Preferences and caches it in a
 * field after the first read. SetSynchronizationIsSuccessful stamps the current time, persists it
 * and then notifies subscribers with the new value.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Storage;
using RENRILIO.Common;
using RENRILIO.Reporting;

namespace RENRILIO.Application;

public class SynchronizationContext : ISynchronizationContext
{
    private const string LastSuccessfulSynchronizationTimestampKey = "LastSuccessfulSynchronizationTimestamp";
    
    private DateTimeOffset? lastSuccessfulSynchronizationTimestamp;
    
    public event EventHandler<DateTimeOffset?> SynchronizationTimestampChanged;

    /// <summary>
    /// ??= caches only a non-null result, so while nothing is stored every read goes back to
    /// Preferences.
    /// </summary>
    public DateTimeOffset? LastSuccessfulSynchronizationTimestamp => lastSuccessfulSynchronizationTimestamp ??=
        GetLastSuccessfulSynchronizationTimestampFromStore();
    
    public void SetSynchronizationIsSuccessful()
    {
        lastSuccessfulSynchronizationTimestamp = DateTimeOffset.Now;
        StoreLastSuccessfulSynchronizationTimestamp(lastSuccessfulSynchronizationTimestamp.Value);

        // The field is set first, so the event argument is the value just stored and is never null
        // here.
        SynchronizationTimestampChanged?.Invoke(this, LastSuccessfulSynchronizationTimestamp);
    }

    private void StoreLastSuccessfulSynchronizationTimestamp(DateTimeOffset timestamp)
    {
        RenrilioLogger.Trace<SynchronizationContext>(("timestamp", timestamp.ToString()));
        
        // Only the DateTime part is saved and the offset is dropped; the read path rebuilds a
        // DateTimeOffset from that DateTime.
        Preferences.Set(LastSuccessfulSynchronizationTimestampKey, timestamp.DateTime);
    }
    
    private DateTimeOffset? GetLastSuccessfulSynchronizationTimestampFromStore()
    {
        var storedTimestamp = Preferences.Get(LastSuccessfulSynchronizationTimestampKey, default(DateTime));
        
        RenrilioLogger.Trace<SynchronizationContext>(("storedTimestamp", storedTimestamp.ToString(CultureInfo.InvariantCulture)));
            
        // default(DateTime) serves as the marker for a missing value and maps to null.
        if (storedTimestamp == default)
        {
            return default;
        }

        var timestamp = new DateTimeOffset(storedTimestamp);
            
        RenrilioLogger.Info<SynchronizationContext>($"Last successful synchronization timestamp = {timestamp}");
        return timestamp;
    }
}
