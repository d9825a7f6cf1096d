/*
 * Handled exception whose parameterless constructor passes an empty message, while the other two
 * wrap an inner exception with or without a message.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class GeolocationDisabledException : HandledException
{
    public GeolocationDisabledException(Exception exception)
        : base(exception)
    {
    }

    public GeolocationDisabledException(Exception exception, string message)
        : base(exception, message)
    {
    }

    public GeolocationDisabledException()
        : base(string.Empty)
    {
    }
}
