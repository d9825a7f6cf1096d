/*
 * Builds the request headers that carry the device id and the app version. Both values are
 * resolved from the IoC container once, in a static constructor.
 */
using System.Collections.Generic;
using Assistant.Services;

namespace Assistant.Common;

public static class RequestHeadersConstants
{
    private const string MobileVersionRequestHeaderName = "Assistant-MobileVersion";
    public const string DeviceIdRequestHeaderName = "s-device";

    /// <summary>
    /// Runs on first access to a static property, so the container must already hold both
    /// registrations by then. Const names do not trigger it. An exception here would leave the type
    /// unusable for the rest of the process.
    /// </summary>
    static RequestHeadersConstants()
    {
        var deviceIdService = RENRILIO.IoC.Abstract.BaseCompositionRoot.Container.Resolve<IDeviceIdService>();
        var deviceInfo = RENRILIO.IoC.Abstract.BaseCompositionRoot.Container.Resolve<RENRILIO.Platform.IDeviceInfo>();

        DeviceIdRequestHeader = new Dictionary<string, string>
        {
            { DeviceIdRequestHeaderName, deviceIdService.DeviceId }
        };

        MobileVersionRequestHeader = new KeyValuePair<string, string>(MobileVersionRequestHeaderName, deviceInfo.AppVersion);
    }

    public static Dictionary<string, string> DeviceIdRequestHeader { get; }

    public static KeyValuePair<string, string> MobileVersionRequestHeader { get; }
}
