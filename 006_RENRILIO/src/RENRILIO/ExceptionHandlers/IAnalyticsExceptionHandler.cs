/*
 * An exception handler that receives its exception through SetException before Handle is called.
 */
using RENRILIO.Exceptions;

namespace RENRILIO.ExceptionHandlers;

public interface IAnalyticsExceptionHandler : IExceptionHandler
{
    void SetException(HandledException exception);
}
