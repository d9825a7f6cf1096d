// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.Devices.Sensors): Location, Geolocation (answered from
// the device location the host sets; none set means no fix), GeolocationRequest/Accuracy, Geocoding, Placemark.
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui.Devices.Sensors;

public class Location
{
    public Location()
    {
    }

    public Location(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
        Timestamp = DateTimeOffset.UtcNow;
    }

    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public DateTimeOffset Timestamp { get; set; }

    public override string ToString() =>
        FormattableString.Invariant($"Latitude: {Latitude}, Longitude: {Longitude}");
}

public enum GeolocationAccuracy
{
    Default,
    Lowest,
    Low,
    Medium,
    High,
    Best,
}

public class GeolocationRequest
{
    public GeolocationRequest()
    {
    }

    public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
    {
        DesiredAccuracy = accuracy;
        Timeout = timeout;
    }

    public GeolocationAccuracy DesiredAccuracy { get; set; }

    public TimeSpan Timeout { get; set; }

    public bool RequestFullAccuracy { get; set; }
}

public static class Geolocation
{
    private static Location? lastKnownLocation;

    /// <summary>Where the device is; set by the host (device screen, tests). Null: the device has no fix.</summary>
    public static Location? DeviceLocation { get; set; }

    /// <summary>The last fix the app got, as Android caches it; null before the first one.</summary>
    public static Task<Location?> GetLastKnownLocationAsync() => Task.FromResult(lastKnownLocation);

    public static Task<Location?> GetLocationAsync(GeolocationRequest request)
    {
        var device = DeviceLocation;
        if (device is null)
            return Task.FromResult<Location?>(null);

        var fix = new Location(device.Latitude, device.Longitude);
        lastKnownLocation = fix;
        return Task.FromResult<Location?>(fix);
    }
}

public class Placemark
{
    public Location? Location { get; set; }

    public string? SubAdminArea { get; set; }

    public string? Thoroughfare { get; set; }

    public string? SubThoroughfare { get; set; }
}

public static class Geocoding
{
    public static GeocodingImplementation Default { get; } = new();
}

public sealed class GeocodingImplementation
{
    // This machine has no geocoding service, as on a phone without one.
    public Task<IEnumerable<Placemark>> GetPlacemarksAsync(Location location) =>
        Task.FromException<IEnumerable<Placemark>>(new FeatureNotSupportedException("No geocoding service on this device."));
}
