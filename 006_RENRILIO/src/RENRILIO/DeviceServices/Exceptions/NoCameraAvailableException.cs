/*
 * Raised when photo capture is unsupported; wraps either a message or an inner exception in
 * HandledException.
 */
using RENRILIO.Exceptions;

namespace RENRILIO.DeviceServices.Exceptions;

public class NoCameraAvailableException : HandledException
{
    public NoCameraAvailableException(string message) : base(message)
    {
    }

    public NoCameraAvailableException(Exception exception) : base(exception)
    {
    }
}
