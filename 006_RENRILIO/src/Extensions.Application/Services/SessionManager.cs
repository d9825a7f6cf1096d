/*
 * Keeps session bookkeeping in MAUI Preferences and identifies a session by its process id.
 * StartNewSession stores the current id as the last session. FinishWithLastSessionAsync deletes
 * that previous session's logs when App Center reports no crash, so it must run before
 * StartNewSession overwrites the id, or it would act on the current process. PopCrashedSessionId
 * appends the stored last id to a JSON list of crashed ids, then removes and returns the oldest
 * entry, so ids leave in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using RENRILIO.Common;
using RENRILIO.Extensions;
using RENRILIO.Reporting;

namespace RENRILIO.Application;

public class SessionManager : ISessionManager
{
    public async Task FinishWithLastSessionAsync()
    {
        if (Preferences.ContainsKey(Constants.LastSessionIdKey))
        {
            var lastSessionHasCrashed = await Crashes.HasCrashedInLastSessionAsync();
            
            // Logs are kept whenever App Center reports a crash in the last session.
            if (lastSessionHasCrashed == false)
            {
                var processId = Preferences.Get(Constants.LastSessionIdKey, 0);
                RenrilioLogger.DeleteLogs(processId);
            }
        }
    }

    public void StartNewSession()
    {
        SaveCurrentSessionAsLast();
    }
    
    public int PopCrashedSessionId()
    {
        // Each call appends before popping, so the list gains one entry and loses one. Example:
        // stored [101] and last session 202 become [101,202]; 101 is returned and [202] is stored.
        SaveLastSessionAsCrashed();
        
        var serializedCrashedSessionsIds = Preferences.Get(Constants.LastCrashedSessionsIdsKey, string.Empty);

        if (string.IsNullOrWhiteSpace(serializedCrashedSessionsIds))
        {
            throw new IndexOutOfRangeException("Crashed session id cannot be popped because it does not exist.");
        }

        var crashedSessionsIds = JsonConvert.DeserializeObject<IList<int>>(serializedCrashedSessionsIds);
        // The front entry is the oldest, because appends go to the end.
        var recentSessionId = crashedSessionsIds.First();

        crashedSessionsIds.Remove(recentSessionId);
        
        // An emptied list removes the key rather than storing an empty array.
        if (crashedSessionsIds.Any())
        {
            var crashedSessionIdsString = JsonConvert.SerializeObject(crashedSessionsIds);
            Preferences.Set(Constants.LastCrashedSessionsIdsKey, crashedSessionIdsString);
        }
        else
        {
            Preferences.Remove(Constants.LastCrashedSessionsIdsKey);
        }

        return recentSessionId;
    }    
    
    protected virtual void SaveLastSessionAsCrashed()
    {
        // If no last session id was stored, 0 is appended.
        var lastSessionId = Preferences.Get(Constants.LastSessionIdKey, 0);
        var crashedSessionIdsAsQueue = GetCrashedSessionsIds() ?? new List<int>();
        
        crashedSessionIdsAsQueue.Add(lastSessionId);

        var serializedCrashedSessionsIds = JsonConvert.SerializeObject(crashedSessionIdsAsQueue);
        Preferences.Set(Constants.LastCrashedSessionsIdsKey, serializedCrashedSessionsIds);
    }

    protected virtual void SaveCurrentSessionAsLast()
    {
        Preferences.Set(Constants.LastSessionIdKey, Process.GetCurrentProcess().Id);
    }

    private IList<int> GetCrashedSessionsIds()
    {
        var serializedCrashedSessionsIds = Preferences.Get(Constants.LastCrashedSessionsIdsKey, string.Empty);
        try
        {
            // Empty or whitespace text means there is no list yet, and the caller then starts a
            // new one.
            return string.IsNullOrWhiteSpace(serializedCrashedSessionsIds)
                ? null
                : JsonConvert.DeserializeObject<IList<int>>(serializedCrashedSessionsIds);
        }
        catch (JsonSerializationException exception)
        {
            // Unreadable JSON is reported through ThrowThenHandle and treated as no list, so the
            // next save overwrites it with a fresh list.
            exception.ThrowThenHandle($"serializedCrashedSessionsIds with value {serializedCrashedSessionsIds} can't be deserialized to Queue!" + exception.Message);
            return null;
        }
    }
}
