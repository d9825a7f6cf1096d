/*
 * Supplies the app version, build and platform name from MAUI, and leaves the process id and
 * flashlight support to each platform's subclass.
 */
using RENRILIO.Extensions;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using VersionTracking = Microsoft.Maui.ApplicationModel.VersionTracking;

namespace RENRILIO.Platform;

public abstract class DeviceInfo : IDeviceInfo
{
	public string AppVersion => VersionTracking.CurrentVersion;
	public string AppBuild => VersionTracking.CurrentBuild;
	/// <summary>
	/// Fully qualified because, inside this namespace, DeviceInfo refers to this class.
	/// </summary>
	public string Platform => Microsoft.Maui.Devices.DeviceInfo.Platform.ToString();

	public abstract int ProcessId { get; }
	public abstract bool IsFlashlightSupported { get; }
}
