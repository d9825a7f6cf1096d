/*
 * Wraps an exception and keeps its message, but its handling log level is lowered from error to
 * warning.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.Exceptions;

public class AppCenterLoggerException : HandledException
{
    public AppCenterLoggerException(Exception exception)
        : base(exception)
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
