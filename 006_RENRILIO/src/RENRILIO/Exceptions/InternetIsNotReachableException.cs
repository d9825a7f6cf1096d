/*
 * A handled exception built from a message and logged at information level, below the default
 * level of error.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.Exceptions;

public class InternetIsNotReachableException : HandledException
{
    public InternetIsNotReachableException(string message)
        : base(message)
    {
    }

    protected override LogLevel LogLevel => LogLevel.Information;
}
