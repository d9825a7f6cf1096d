/*
 * A handled exception built from a message and logged at warning level.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.Exceptions;

public class ObsoleteException : HandledException
{
    public ObsoleteException(string message)
        : base(message)
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
