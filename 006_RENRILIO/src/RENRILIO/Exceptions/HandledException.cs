/*
 * The base exception of the handling pipeline: subclasses override the log level, which defaults
 * to error, and may name a dialog view model type with its navigation arguments. The internal
 * Handling properties expose these protected overrides.
 */
using Microsoft.Extensions.Logging;
using RENRILIO.ViewModel.Dialog.NavigationArgs;

namespace RENRILIO.Exceptions;

public class HandledException : Exception
{
    /// <summary>
    /// A null inner exception passes a null message, so Exception supplies its default text.
    /// </summary>
    public HandledException(Exception exception)
        : base(exception?.Message, exception)
    {
    }

    public HandledException(Exception exception, string message)
        : base(message, exception)
    {
    }

    public HandledException(string message)
        : base(message)
    {
    }

    protected virtual LogLevel LogLevel => LogLevel.Error;

    protected virtual IDialogNavigationArgs DialogNavigationArgs => null;

    protected virtual Type DialogViewModelType => null;

    internal LogLevel HandlingLogLevel => LogLevel;

    internal IDialogNavigationArgs HandlingDialogNavigationArgs => DialogNavigationArgs;

    internal Type HandlingDialogViewModelType => DialogViewModelType;
}
