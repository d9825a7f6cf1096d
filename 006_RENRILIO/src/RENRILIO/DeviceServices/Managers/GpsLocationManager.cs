/*
 * Reads the device position through MAUI Geolocation and turns a position into a short address
 * through Geocoding. GetCurrentLocationAsync returns the cached last known fix when allowed and
 * present; otherwise it gets a fresh fix from FetchLocationAsync, which also calls the
 * OnLocationIsTracked hook. If the location feature is disabled, it calls
 * TryEnableGeolocationOnDeviceAsync and then fetches once more. That method throws here, and
 * platforms override it. Other failures are rethrown as UnableToGetLocationException.
 */
using RENRILIO.DeviceServices.Exceptions;
using RENRILIO.Reporting;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;

namespace RENRILIO.DeviceServices.Managers;

public class GpsLocationManager : IGpsLocationManager
{
    public virtual async Task<Location?> GetCurrentLocationAsync(double accuracyRadiusInMetres,
        bool useCachedLastKnownLocation = true)
    {
        RenrilioLogger.Trace<GpsLocationManager>(
            ("useCachedLastKnownLocation", useCachedLastKnownLocation.ToString()));

        try
        {
            // A cached fix needs no new GPS reading; when none exists, control falls through to a
            // fresh fetch.
            if (useCachedLastKnownLocation)
            {
                var position = await Geolocation.GetLastKnownLocationAsync();

                if (position is not null)
                {
                    return position;
                }

                RenrilioLogger.Warn<GpsLocationManager>("No last known position found.");
            }

            return await FetchLocationAsync();
        }
        catch (FeatureNotEnabledException)
        {
            // This retry runs inside the catch block, so an exception from it is not caught by the
            // clauses below and reaches the caller unwrapped.
            await TryEnableGeolocationOnDeviceAsync();
            return await FetchLocationAsync();
        }
        catch (FeatureNotSupportedException)
        {
            throw new UnableToGetLocationException("Geolocation not available");
        }
        catch (Exception exception)
        {
            throw new UnableToGetLocationException(exception.Message);
        }
    }

    public virtual async Task<string> GetAddressAsync(Location position)
    {
        RenrilioLogger.Trace<GpsLocationManager>(
            new[]
            {
                ("Latitude", position.Latitude.ToString()),
                ("Longitude", position.Longitude.ToString())
            });

        var placemarks = await Geocoding.Default.GetPlacemarksAsync(position);
        var placemark = placemarks.FirstOrDefault();

        if (placemark is null)
        {
            throw new AddressNotFoundException("Unable to get address");
        }

        // Parts are joined with ", " and a null part becomes empty; for example, a null district,
        // street "Main St" and house "5" give ", Main St, 5".
        var oblastRayon = placemark.SubAdminArea;
        var street = placemark.Thoroughfare;
        var house = placemark.SubThoroughfare;
        var address = $"{oblastRayon}, {street}, {house}";
        return address;
    }

    protected virtual void OnLocationIsTracked(Location position)
    {
    }

    protected virtual Task<bool> TryEnableGeolocationOnDeviceAsync()
    {
        throw new UnableToGetLocationException("Enabling geolocation on device is not supported");
    }

    private async Task<Location?> FetchLocationAsync()
    {
        // Asks for best accuracy within a 10-second timeout.
        var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10))
        {
            RequestFullAccuracy = true
        };

        var location = await Geolocation.GetLocationAsync(request);
        OnLocationIsTracked(location!);
        return location;
    }
}
