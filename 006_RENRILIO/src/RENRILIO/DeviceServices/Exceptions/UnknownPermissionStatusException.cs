/*
 * A HandledException subtype whose constructors accept an inner exception, a message or both and
 * pass them to the base class.
 */
using RENRILIO.Exceptions;

namespace RENRILIO.DeviceServices.Exceptions;

public class UnknownPermissionStatusException : HandledException
{
    public UnknownPermissionStatusException(Exception exception) : base(exception)
    {
    }

    public UnknownPermissionStatusException(Exception exception, string message) : base(exception, message)
    {
    }

    public UnknownPermissionStatusException(string message) : base(message)
    {
    }
}
