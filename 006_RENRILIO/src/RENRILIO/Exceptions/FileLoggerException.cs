/*
 * Wraps an exception and keeps its message, lowering its handling log level from error to warning.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.Exceptions;

public class FileLoggerException : HandledException
{
    public FileLoggerException(Exception exception)
        : base(exception)
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
