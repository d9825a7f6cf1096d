/*
 * Signals that reverse geocoding produced no placemark; each constructor forwards an inner
 * exception, a message or both to HandledException.
 */
using RENRILIO.Exceptions;

namespace RENRILIO.DeviceServices.Exceptions;

public class AddressNotFoundException : HandledException
{
    public AddressNotFoundException(Exception exception) : base(exception)
    {
    }

    public AddressNotFoundException(string message) : base(message)
    {
    }

    public AddressNotFoundException(Exception exception, string message) : base(exception, message)
    {
    }
}
