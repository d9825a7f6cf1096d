/*
 * Supplies the Android process id and a cached check for camera flash support, read from the
 * PackageManager's list of system features.
 */
using Android.Content.PM;
using RENRILIO.Platform;

namespace RENRILIO.Platforms.Droid.Platform
{
    public class DroidDeviceInfo : DeviceInfo
    {
        public override int ProcessId => Android.OS.Process.MyPid();
        
        private bool? isFlashlightSupported;
        /// <summary>
        /// The nullable field holds the first result, true or false, so the feature list is read
        /// only once.
        /// </summary>
        public override bool IsFlashlightSupported => (bool)(isFlashlightSupported ??= HasSystemFeature("android.hardware.camera.flash"));

        private static bool HasSystemFeature(string systemFeature)
        {
	        var systemFeatures = Android.App.Application.Context.PackageManager?.GetSystemAvailableFeatures();
	        // A null PackageManager or an empty feature list gives false; names are compared
	        // ignoring case, and null names count as no match.
	        return systemFeatures?.Length > 0 && systemFeatures.Select(feature
		        => feature.Name?.Equals(systemFeature, StringComparison.OrdinalIgnoreCase) ?? false).Any(isFeatureNameMatched => isFeatureNameMatched);
        }
    }
}
