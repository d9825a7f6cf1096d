/*
 * Sets or resets the Android window brightness of the current MAUI activity, running each change
 * on the UI thread through the injected runner. Both public methods go through one private helper.
 */
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Platform;
namespace RENRILIO.Platforms.Droid.Platform;
public class DroidScreenBrightness : IScreenBrightness
{
    /// <summary>
    /// Android reads a negative window brightness as "no override", so the system setting applies
    /// again.
    /// </summary>
    private const float DefaultScreenBrightnessPercentageValue = -1.0f;
    private readonly IOnUiThreadRunner _onUiThreadRunner;

    public DroidScreenBrightness(IOnUiThreadRunner onUiThreadRunner)
    {
        _onUiThreadRunner = onUiThreadRunner;
    }

    /// <summary>
    /// Android takes 0 to 1 here, with 0 darkest and 1 brightest.
    /// </summary>
    public void SetBrightness(float value)
    {
        SetScreenBrightness(value);
    }

    public void RestoreBrightness()
    {
        SetScreenBrightness(DefaultScreenBrightnessPercentageValue);
    }

    private void SetScreenBrightness(float screenBrightness)
    {
        _onUiThreadRunner.Run(() =>
        {
            var attributes = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.Attributes;
            if (attributes == null && Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window == null)
            {
                return;
            }
            attributes!.ScreenBrightness = screenBrightness;
            // Writing the attributes back makes the window apply the changed brightness.
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity!.Window!.Attributes = attributes;
        });
    }
}
