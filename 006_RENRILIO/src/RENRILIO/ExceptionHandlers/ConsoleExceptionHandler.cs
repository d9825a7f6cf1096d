/*
 * Writes the handled exception to the app logger at the level passed to Handle, using the
 * exception message as the log text.
 */
using Microsoft.Extensions.Logging;
using RENRILIO.Reporting;

namespace RENRILIO.ExceptionHandlers;

public sealed class ConsoleExceptionHandler : ExceptionHandler
{
    public ConsoleExceptionHandler(Exceptions.HandledException exception)
        : base(exception)
    {
    }

    public override void Handle(LogLevel logLevel)
    {
        WriteToConsole(Exception, logLevel);
    }

    private static void WriteToConsole(Exception exception, LogLevel logLevel)
    {
        RenrilioLogger.Log<ConsoleExceptionHandler>(logLevel, exception.Message, exception);
    }
}
