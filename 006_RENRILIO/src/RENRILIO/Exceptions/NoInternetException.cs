/*
 * A warning-level exception that records the calling type. The exception constructor always uses
 * the default message naming that type; the string constructor uses it only when the message is
 * null or empty.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.Exceptions;

public class NoInternetException : HandledException
{
    public NoInternetException(Exception exception, Type callerType)
        : base(exception, $"No internet connection ({callerType?.Name}).")
    {
        CallerType = callerType;
    }

    public NoInternetException(string message, Type callerType)
        : base(string.IsNullOrEmpty(message) ? $"No internet connection ({callerType?.Name})." : message)
    {
        CallerType = callerType;
    }

    public Type CallerType { get; }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
