/*
 * Android override that tries to turn on device location through Play Services settings when the
 * base manager finds the feature disabled. It returns whether location is usable, either straight
 * from the settings check or after the user answers the system resolution dialog.
 */
using Android;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.IoC.Abstract;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android;
using Application = Android.App.Application;

namespace RENRILIO.DeviceServices.Platforms.Droid;

public class DroidGpsLocationManager : GpsLocationManager
{
    private const int DeviceLocationSettingRequestCode = 999;

    protected override async Task<bool> TryEnableGeolocationOnDeviceAsync()
    {
        var locationRequest = LocationRequest.Create();
        locationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);

        var builder = new LocationSettingsRequest.Builder().AddLocationRequest(locationRequest);
        var settingsClient = LocationServices.GetSettingsClient(Android.App.Application.Context);

        try
        {
            var locationSettingsResponse = await settingsClient.CheckLocationSettingsAsync(builder.Build());
            return locationSettingsResponse.LocationSettingsStates.IsLocationUsable;
        }
        catch (ResolvableApiException exception)
        {
            // The resolution dialog needs a live activity, so it is started from the current top
            // activity and awaited until that activity reports a result.
            var currentTopActivity = BaseCompositionRoot.Container.Resolve<IMvxAndroidCurrentTopActivity>();
            void ShowResolutionDialog() =>
                exception.StartResolutionForResult(currentTopActivity.Activity!, DeviceLocationSettingRequestCode);

            var activityResultEventArgs = await currentTopActivity.Activity.WaitForResultAsync(ShowResolutionDialog);
            // -1 is Android's RESULT_OK, meaning the user accepted the settings change.
            return (int)activityResultEventArgs.ResultCode == -1;
        }
    }
}
