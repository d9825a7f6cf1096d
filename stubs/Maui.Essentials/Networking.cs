// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.Networking): Connectivity, NetworkAccess, ConnectionProfile,
// ConnectivityChangedEventArgs. The device is on Wi-Fi with Internet until the host changes it with SetNetwork.
namespace Microsoft.Maui.Networking;

public enum NetworkAccess
{
    Unknown,
    None,
    Local,
    ConstrainedInternet,
    Internet,
}

public enum ConnectionProfile
{
    Unknown,
    Bluetooth,
    Cellular,
    Ethernet,
    WiFi,
}

public class ConnectivityChangedEventArgs : EventArgs
{
    public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
    {
        NetworkAccess = access;
        ConnectionProfiles = connectionProfiles;
    }

    public NetworkAccess NetworkAccess { get; }

    public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
}

public static class Connectivity
{
    private static NetworkAccess networkAccess = NetworkAccess.Internet;
    private static ConnectionProfile[] connectionProfiles = { ConnectionProfile.WiFi };

    public static event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;

    public static NetworkAccess NetworkAccess => networkAccess;

    public static IEnumerable<ConnectionProfile> ConnectionProfiles => connectionProfiles;

    /// <summary>Changes the device's network (e.g. the device screen turns Wi-Fi off); raises ConnectivityChanged if it changed.</summary>
    public static void SetNetwork(NetworkAccess access, params ConnectionProfile[] profiles)
    {
        if (access == networkAccess && profiles.SequenceEqual(connectionProfiles))
            return;

        networkAccess = access;
        connectionProfiles = profiles;
        ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access, profiles));
    }
}
