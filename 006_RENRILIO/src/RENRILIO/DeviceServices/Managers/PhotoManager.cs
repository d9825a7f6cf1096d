/*
 * Captures a photo with MAUI MediaPicker on the UI thread and saves it under the given folder. It
 * then returns a readable stream of the saved file, or null when capture yields no photo. A device
 * without capture support gets NoCameraAvailableException.
 */
using RENRILIO.DeviceServices.Exceptions;
using RENRILIO.Reporting;
using Microsoft.Maui.Media;

namespace RENRILIO.DeviceServices.Managers;

public class PhotoManager : IPhotoManager
{
    private readonly IOnUiThreadRunner onUiThreadRunner;

    public PhotoManager(IOnUiThreadRunner onUiThreadRunner)
    {
        this.onUiThreadRunner = onUiThreadRunner;
    }

    public async Task<Stream?> TakePhotoAsStreamAsync(string photoFileFolderName,
        string photoFileName)
    {
        RenrilioLogger.Trace<PhotoManager>();

        if (!MediaPicker.IsCaptureSupported)
            throw new NoCameraAvailableException("No camera available.");

        var photoStream = await onUiThreadRunner.RunAsync(async () =>
        {
            // photoFileName only sets the picker title; the saved file keeps the captured photo's
            // own FileName.
            var photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions
            {
                Title = photoFileName,
            });

            if (photo == null)
                return null;

            var localFilePath = Path.Combine(photoFileFolderName, photo.FileName);
            await using var sourceStream = await photo.OpenReadAsync();

            await using (var localFileStream = File.OpenWrite(localFilePath))
                await sourceStream.CopyToAsync(localFileStream);
            OnPhotoMade();

            // The returned stream stays open, and the caller must dispose it.
            return File.OpenRead(localFilePath);
        });

        return photoStream;
    }

    protected virtual void OnPhotoMade()
    {
    }
}
