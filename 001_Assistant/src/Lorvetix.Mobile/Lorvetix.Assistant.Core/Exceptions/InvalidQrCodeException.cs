/*
 * Handled exception built from an inner exception, a message, or both, with every constructor
 * forwarding directly to HandledException.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class InvalidQrCodeException : HandledException
{
    public InvalidQrCodeException(Exception exception)
        : base(exception)
    {
    }

    public InvalidQrCodeException(Exception exception, string message)
        : base(exception, message)
    {
    }

    public InvalidQrCodeException(string message)
        : base(message)
    {
    }
}
