/*
 * Tests the device platform by ordinal string equality with the MAUI DevicePlatform name.
 */
using RENRILIO.Platform;

namespace Assistant.Extensions;

public static class PlatformExtensions
{
    public static bool IsIos(this IDeviceInfo deviceInfo) =>
        deviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS.ToString();

    public static bool IsAndroid(this IDeviceInfo deviceInfo) =>
        deviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android.ToString();
}
