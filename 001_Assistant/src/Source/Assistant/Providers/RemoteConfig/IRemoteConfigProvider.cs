/*
 * Declares remote configuration access: set defaults, fetch and activate, then read string or
 * boolean values by key.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Assistant.Providers.RemoteConfig;

public interface IRemoteConfigProvider
{
    Task<bool> FetchAndActivateAsync();
    Task SetDefaultsAsync(Dictionary<string, object> defaultDictionary);
    string GetString(string key);
    bool GetBoolean(string key);
}
