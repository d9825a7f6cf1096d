/*
 * Raised when no location can be read; carries a message or wraps the underlying exception.
 */
using RENRILIO.Exceptions;

namespace RENRILIO.DeviceServices.Exceptions;

public class UnableToGetLocationException : HandledException
{
    public UnableToGetLocationException(string message) : base(message)
    {
    }

    public UnableToGetLocationException(Exception exception) : base(exception)
    {
    }
}
