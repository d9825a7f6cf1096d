/*
 * Immutable snapshot of connectivity passed with a connection-change event. It holds the connected
 * flag, the network access level and the active connection profiles.
 */
using RENRILIO.Extensions;
using System.Collections.Generic;
using Microsoft.Maui.Networking;

namespace RENRILIO.EventArgs;

public class InternetConnectionChangedEventArgs : System.EventArgs
{
    public InternetConnectionChangedEventArgs(bool isInternetConnected,
        NetworkAccess access,
        IEnumerable<ConnectionProfile> connectionProfiles)
    {
        IsInternetConnected = isInternetConnected;
        CurrentNetworkType = access;
        CurrentConnections = connectionProfiles;
    }

    public bool IsInternetConnected { get; }

    public IEnumerable<ConnectionProfile> CurrentConnections { get; }

    public NetworkAccess CurrentNetworkType { get; }

    public override string ToString()
    {
        // Only the access level and the comma-joined profiles appear in the debug string;
        // IsInternetConnected is left out.
        return new (string Key, string Value)[]
        {
            (nameof(CurrentNetworkType), CurrentNetworkType.ToString()),
            (nameof(CurrentConnections), string.Join(", ", CurrentConnections)),
        }.ToDebugString();
    }
}
