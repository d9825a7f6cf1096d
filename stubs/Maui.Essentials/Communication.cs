// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.ApplicationModel.Communication, .DataTransfer, Microsoft.Maui.Media):
// PhoneDialer and Clipboard record what they were asked in DeviceRequests ("dial", "clipboard"); MediaPicker reports
// that this device has no camera app to take photos with.
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.ApplicationModel.Communication
{
    public static class PhoneDialer
    {
        public static PhoneDialerImplementation Default { get; } = new();
    }

    public sealed class PhoneDialerImplementation
    {
        public bool IsSupported => true;

        public void Open(string number)
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(number);
            DeviceRequests.Record("dial", number);
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public static class Clipboard
    {
        public static Task SetTextAsync(string? text)
        {
            DeviceRequests.Record("clipboard", text);
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Maui.Media
{
    public class MediaPickerOptions
    {
        public string? Title { get; set; }
    }

    public static class MediaPicker
    {
        public static bool IsCaptureSupported => false;

        public static Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) =>
            Task.FromException<FileResult?>(new FeatureNotSupportedException("This device has no camera app to take photos with."));
    }
}
