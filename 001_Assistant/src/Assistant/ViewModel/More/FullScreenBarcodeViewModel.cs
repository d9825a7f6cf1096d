/*
 * Shows a barcode string on a full screen page. Prepare stores the string, and appearing sets
 * brightness to 1.0 (the top of the scale) and vibrates the device. Closing asks the brightness
 * service to restore brightness before the base close runs.
 */
using System.Threading.Tasks;
using RENRILIO.Platform;
using RENRILIO.ViewModel;
using Microsoft.Maui.Devices;

namespace Assistant.ViewModel.More;

public class FullScreenBarcodeViewModel : PageViewModel<string>
{
    private readonly IScreenBrightness screenBrightness;

    public FullScreenBarcodeViewModel(IScreenBrightness screenBrightness)
    {
        this.screenBrightness = screenBrightness;
    }

    public string Barcode { get; private set; }

    public override void Prepare(string parameter)
    {
        Barcode = parameter;
    }

    public override void ViewAppeared()
    {
        base.ViewAppeared();

        screenBrightness.SetBrightness(1.0f);
        Vibration.Vibrate();
    }

    protected override Task CloseAsync()
    {
        screenBrightness.RestoreBrightness();

        return base.CloseAsync();
    }
}
