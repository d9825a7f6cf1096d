/*
 * A contract for handlers that are built around one exception and run at its log level.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.ExceptionHandlers;

public interface IExceptionHandler
{
    void Handle(LogLevel logLevel);
}
