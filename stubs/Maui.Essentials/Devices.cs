// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.Devices): DeviceInfo, DevicePlatform and Vibration.
// The device is an Android phone; the host may set its OS version. Vibrations are recorded in DeviceRequests.
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui.Devices;

public readonly struct DevicePlatform : IEquatable<DevicePlatform>
{
    private readonly string name;

    private DevicePlatform(string name) => this.name = name;

    public static DevicePlatform Android { get; } = new("Android");

    public static DevicePlatform iOS { get; } = new("iOS");

    public bool Equals(DevicePlatform other) => string.Equals(name, other.name, StringComparison.Ordinal);

    public override bool Equals(object? obj) => obj is DevicePlatform other && Equals(other);

    public override int GetHashCode() => name?.GetHashCode() ?? 0;

    public override string ToString() => name ?? string.Empty;

    public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

    public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
}

public static class DeviceInfo
{
    public static DeviceInfoImplementation Current { get; } = new();

    public static DevicePlatform Platform => Current.Platform;

    public static string VersionString => Current.VersionString;
}

public sealed class DeviceInfoImplementation
{
    public DevicePlatform Platform => DevicePlatform.Android;

    /// <summary>The OS version; the host may set it (e.g. "14"), else this machine's OS version.</summary>
    public string VersionString { get; set; } = Environment.OSVersion.Version.ToString();

    public Version Version =>
        Version.TryParse(VersionString.Contains('.') ? VersionString : VersionString + ".0", out var version)
            ? version
            : new Version(0, 0);
}

public static class Vibration
{
    private static readonly TimeSpan defaultDuration = TimeSpan.FromMilliseconds(500);

    public static void Vibrate() =>
        DeviceRequests.Record("vibrate", ((int)defaultDuration.TotalMilliseconds).ToString() + " ms");
}
