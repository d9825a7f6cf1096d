/*
 * Contract for getting the device location within an accuracy radius, optionally from a cached
 * location, and for finding an address for it.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Devices.Sensors;

namespace RENRILIO.DeviceServices.Managers;

public interface IGpsLocationManager
{
    Task<Location> GetCurrentLocationAsync(double accuracyRadiusInMetres, bool useCachedLastKnownLocation = true);

    Task<string> GetAddressAsync(Location position);
}
