/*
 * Raised after reading a stored entry fails with an invalid key; constructors forward an inner
 * exception, a message or both.
 */
using RENRILIO.Exceptions;

namespace RENRILIO.DeviceServices.Exceptions;

public class SecureStorageInvalidKeyException : HandledException
{
    public SecureStorageInvalidKeyException(Exception exception) : base(exception)
    {
    }

    public SecureStorageInvalidKeyException(Exception exception, string message) : base(exception, message)
    {
    }

    public SecureStorageInvalidKeyException(string message) : base(message)
    {
    }
}
