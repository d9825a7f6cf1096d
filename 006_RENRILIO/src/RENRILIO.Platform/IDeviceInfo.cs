/*
 * A contract that exposes the app version, the platform name and whether a flashlight is
 * supported.
 */
namespace RENRILIO.Platform;

public interface IDeviceInfo
{
	string AppVersion { get; }
	string Platform { get; }
	bool IsFlashlightSupported { get; }
}
