/*
 * Base for exception handlers; it holds the HandledException to act on and leaves Handle, which
 * takes a log level, to subclasses.
 */
using RENRILIO.Exceptions;
using Microsoft.Extensions.Logging;

namespace RENRILIO.ExceptionHandlers;

public abstract class ExceptionHandler : IExceptionHandler
{
    protected ExceptionHandler(HandledException exception)
    {
        Exception = exception;
    }

    protected HandledException Exception { get; set; }

    public abstract void Handle(LogLevel logLevel);
}
