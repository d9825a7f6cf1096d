/*
 * Process-wide map from a HandledException type to the handler type that should process it, plus
 * an optional factory that builds the handler from the exception. Register and RegisterOrOverride
 * add entries, and Dictionary exposes them read-only.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using RENRILIO.Exceptions;

namespace RENRILIO.ExceptionHandlers;

public static class ExceptionHandlersRegistration
{
    private static readonly ConcurrentDictionary<Type, (Type ExceptionHandlerType, Func<HandledException, IExceptionHandler> Function)> dictionary =
        new();

    /// <summary>
    /// Each access creates a fresh read-only wrapper over the live concurrent dictionary rather
    /// than a copy.
    /// </summary>
    public static ReadOnlyDictionary<Type, (Type ExceptionHandlerType, Func<HandledException, IExceptionHandler> Function)> Dictionary =>
        new(dictionary!);

    public static void Register<TException, TExceptionHandler>(Func<TException, TExceptionHandler>? exceptionHandlerFabricMethod = null)
        where TException : HandledException
        where TExceptionHandler : class, IExceptionHandler
    {
        var exceptionType = typeof(TException);
        var exceptionHandlerType = typeof(TExceptionHandler);

        // Only a repeat of the same handler type throws; if a different handler type is already
        // mapped, TryAdd returns false and the existing entry stays.
        if (dictionary.ContainsKey(exceptionType) && dictionary[exceptionType].ExceptionHandlerType == exceptionHandlerType)
            throw new ArgumentException("Can't register more than one exception handler of the same type to handle the exception!");

        // The factory is wrapped so it accepts the base HandledException, and it casts back to
        // TException when invoked.
        var function = exceptionHandlerFabricMethod is null ? null : new Func<HandledException, IExceptionHandler>(e => exceptionHandlerFabricMethod((TException)e));
        dictionary.TryAdd(exceptionType, (exceptionHandlerType, function!));
    }

    public static void RegisterOrOverride<TException, TExceptionHandler>(Func<TException, TExceptionHandler>? exceptionHandlerFabricMethod = null)
        where TException : HandledException
        where TExceptionHandler : class, IExceptionHandler
    {
        var exceptionType = typeof(TException);
        var exceptionHandlerType = typeof(TExceptionHandler);
        var function = exceptionHandlerFabricMethod is null ? null : new Func<HandledException, IExceptionHandler>(e => exceptionHandlerFabricMethod((TException)e));

        // Replacement happens only when the new handler type is the mapped type or derives from
        // it. Any other type falls through to TryAdd, which keeps the existing entry.
        if (dictionary.ContainsKey(exceptionType) && dictionary[exceptionType].ExceptionHandlerType.IsAssignableFrom(exceptionHandlerType))
        {
            dictionary[exceptionType] = (exceptionHandlerType, function!);
            return;
        }

        dictionary.TryAdd(exceptionType, (exceptionHandlerType, function!));
    }
}
