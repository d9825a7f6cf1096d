/*
 * Wraps an inner exception with a custom message and keeps the default log level of error.
 */
namespace RENRILIO.Exceptions;

public class RunQueriesInTransactionSafelyException : HandledException
{
    public RunQueriesInTransactionSafelyException(Exception exception, string message)
        : base(exception, message)
    {
    }
}
