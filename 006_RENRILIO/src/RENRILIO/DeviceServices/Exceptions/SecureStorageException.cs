/*
 * Wraps secure storage write failures as a HandledException.
 */
using RENRILIO.Exceptions;

namespace RENRILIO.DeviceServices.Exceptions;

public class SecureStorageException : HandledException
{
    public SecureStorageException(Exception exception) : base(exception)
    {
    }

    public SecureStorageException(Exception exception, string message) : base(exception, message)
    {
    }

    /// <summary>
    /// Protected, so only a subclass can create a message-only instance.
    /// </summary>
    protected SecureStorageException(string message) : base(message)
    {
    }
}
