/*
 * A contract for taking a photo, given folder and file names, and returning it as a stream that
 * may be null.
 */
namespace RENRILIO.DeviceServices.Managers;

public interface IPhotoManager
{
    Task<Stream?> TakePhotoAsStreamAsync(string photoFileFolderName,
        string photoFileName);
}
