/*
 * Routes any exception through one pipeline: it is wrapped as a HandledException when needed, then
 * passed in turn to a console handler, the handler registered for its type, an optional dialog
 * handler and an optional analytics handler from the container. Every handler runs inside
 * HandleWith, so when one fails the failure is logged and the remaining handlers still run.
 * ThrowThenHandle throws first so the exception carries a stack trace.
 */
using RENRILIO.ExceptionHandlers;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Reporting;

namespace RENRILIO.Extensions;

public static class ExceptionExtensions
{
    /// <summary>
    /// Routes the exception to its handlers: the log, the handler registered in
    /// <see cref="ExceptionHandlersRegistration"/> for its type (or the nearest base type),
    /// the dialog the exception asks for, and the analytics handler when one is registered.
    /// </summary>
    public static void Handle(this Exception exception, string message = null)
    {
        if (exception is null)
            return;

        // Plain exceptions are wrapped with the given message or their own; HandledException
        // subclasses pass through unchanged, so their overridden log level and dialog apply.
        var handledException = exception as HandledException ?? new HandledException(exception, message ?? exception.Message);
        var logLevel = handledException.HandlingLogLevel;

        // A handled exception keeps its own message, so a caller's message is logged separately
        // here; for wrapped exceptions that message already became the wrapper's message.
        if (message is not null && exception is HandledException)
            RenrilioLogger.Log(logLevel, handledException.GetType(), message, handledException);

        HandleWith(handledException, logLevel, () => new ConsoleExceptionHandler(handledException));
        HandleWith(handledException, logLevel, () => CreateRegisteredExceptionHandler(handledException));

        // Only exceptions that name a dialog view model type show a dialog.
        if (handledException.HandlingDialogViewModelType is { } dialogViewModelType)
        {
            HandleWith(handledException, logLevel, () => new DialogExceptionHandler(handledException, dialogViewModelType,
                handledException.HandlingDialogNavigationArgs));
        }

        HandleWith(handledException, logLevel, () =>
        {
            // With no container, or with no analytics handler registered, the comparison with true
            // succeeds, and the null returned is skipped by HandleWith.
            if (BaseCompositionRoot.Container?.TryResolve(out IAnalyticsExceptionHandler analyticsExceptionHandler) != true)
                return null;

            analyticsExceptionHandler.SetException(handledException);
            return analyticsExceptionHandler;
        });
    }

    /// <summary>
    /// Throws the exception (so it gets its stack trace), catches it and handles it.
    /// </summary>
    public static void ThrowThenHandle(this Exception exception, string message = null)
    {
        try
        {
            // Throwing sets the stack trace starting from this method. A null exception makes
            // throw raise a NullReferenceException, and that exception is handled instead.
            throw exception;
        }
        catch (Exception thrownException)
        {
            thrownException.Handle(message);
        }
    }

    /// <summary>
    /// Throws the exception, catches it, handles it and returns <paramref name="returnValue"/>.
    /// </summary>
    public static T ThrowThenHandle<T>(this Exception exception, T returnValue = default, string message = null)
    {
        // Lets a caller handle the exception and return a fallback in one expression, e.g.
        // returning false from a failed check.
        exception.ThrowThenHandle(message);
        return returnValue;
    }

    private static IExceptionHandler CreateRegisteredExceptionHandler(HandledException exception)
    {
        var registrations = ExceptionHandlersRegistration.Dictionary;

        // Walks from the exception's type up through its base types and stops above
        // HandledException; the most derived registered type wins. Example: a NotFoundException
        // with no registration of its own uses a HandledException registration if one exists.
        for (var exceptionType = exception.GetType();
             exceptionType != null && typeof(HandledException).IsAssignableFrom(exceptionType);
             exceptionType = exceptionType.BaseType)
        {
            if (!registrations.TryGetValue(exceptionType, out var registration))
                continue;

            // A registered factory function comes first; if it is missing or returns null, the
            // handler type is created through its constructor that takes the exception.
            return registration.Function?.Invoke(exception)
                   ?? (IExceptionHandler)Activator.CreateInstance(registration.ExceptionHandlerType, exception);
        }

        // When no type in the chain is registered, no registered handler runs.
        return null;
    }

    private static void HandleWith(HandledException exception, Microsoft.Extensions.Logging.LogLevel logLevel,
        Func<IExceptionHandler> createExceptionHandler)
    {
        try
        {
            // A null handler is skipped. Failures while creating or running a handler are caught
            // and logged rather than rethrown, so Handle itself does not throw from here.
            createExceptionHandler()?.Handle(logLevel);
        }
        catch (Exception handlerException)
        {
            RenrilioLogger.Error(typeof(ExceptionExtensions),
                $"Failed to handle {exception.GetType().Name}: {handlerException.Message}", handlerException);
        }
    }
}
