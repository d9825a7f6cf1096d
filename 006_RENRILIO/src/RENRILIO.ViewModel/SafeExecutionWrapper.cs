using Acr.UserDialogs;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using System.Runtime.CompilerServices;

namespace RENRILIO.Wrappers;

/// <summary>
/// Every overload swallows all exceptions. Callers see a failure only as a default result.
/// </summary>
public static class SafeExecutionWrapper
{
    /// <summary>
    ///     Executes async function and handles all exceptions properly:
    ///     HandledException handles itself database action and dialog feedback, and all other exceptions we handle with logger
    /// </summary>
    public static async Task WrapAsync(Func<Task> wrappingFunc, [CallerMemberName] string? callerMemberName = null)
    {
        // Invoking wrappingFunc inside the try also catches exceptions thrown before its first
        // await.
        try
        {
            await wrappingFunc();
        }
        catch (HandledException exception)
        {
            exception.Handle();
        }
        catch (Exception exception)
        {
            // CallerMemberName fills callerMemberName with the calling member, which tags the
            // handled exception.
            exception.Handle($"Called on {callerMemberName}");
        }
    }

    /// <summary>
    ///     Executes async function and handles all exceptions properly:
    ///     HandledException handles itself database action and dialog feedback, and all other exceptions we handle with logger
    /// </summary>
    public static async Task<TResult?> WrapAsync<TResult>(Func<Task<TResult>> wrappingFunc, [CallerMemberName] string? callerMemberName = null)
    {
        try
        {
            return await wrappingFunc();
        }
        catch (HandledException handledException)
        {
            handledException.Handle($"Called on {callerMemberName}");
            // On failure the result is default, null for reference types, so a null result may
            // mean failure rather than a real value.
            return default;
        }
        catch (Exception exception)
        {
            exception.Handle($"Called on {callerMemberName}");
            return default;
        }
    }

    /// <summary>
    ///     Executes sync function and handles all exceptions properly:
    ///     HandledException handles itself database action and dialog feedback, and all other exceptions we handle with logger
    /// </summary>
    public static void Wrap(Action action, [CallerMemberName] string? callerMemberName = null)
    {
        try
        {
            action();
        }
        catch (HandledException exception)
        {
            // HandledException must be caught first, because a general Exception clause before it
            // would take everything.
            exception.Handle($"Called on {callerMemberName}");
        }
        catch (Exception exception)
        {
            exception.Handle($"Called on {callerMemberName}");
        }
    }

    /// <summary>
    ///     Executes sync function and handles all exceptions properly:
    ///     HandledException handles itself database action and dialog feedback, and all other exceptions we handle with logger
    /// </summary>
    public static void Wrap<T>(Action<T> action, T parameter, [CallerMemberName] string? callerMemberName = null)
    {
        try
        {
            action(parameter);
        }
        catch (HandledException exception)
        {
            exception.Handle($"Called on {callerMemberName}");
        }
        catch (Exception exception)
        {
            exception.Handle($"Called on {callerMemberName}");
        }
    }

    /// <summary>
    ///     Executes sync function and handles all exceptions properly:
    ///     HandledException handles on its own the database action and dialog feedback, while all other exceptions we handle with logger
    /// </summary>
    public static T? Wrap<T>(Func<T> action, [CallerMemberName] string? callerMemberName = null)
    {
        try
        {
            return action();
        }
        catch (HandledException exception)
        {
            exception.Handle($"Called on {callerMemberName}");
            // T is unconstrained, so for value types T? is plain T and default is 0 or false,
            // indistinguishable from a real result.
            return default;
        }
        catch (Exception exception)
        {
            exception.Handle($"Called on {callerMemberName}");
            return default;
        }
    }
}
