/*
 * Exposes one DeviceId string that has only a getter.
 */
namespace Assistant.Services;

public interface IDeviceIdService
{
    string DeviceId { get; }
}
