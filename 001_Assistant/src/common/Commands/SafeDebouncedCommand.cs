/*
 * Wraps an async action in a debounce. Each Execute call records its parameter, waits the
 * interval, and goes on only if no newer parameter arrived in the meantime. If the inner
 * SafeAsyncCommand is still running, it is cancelled and replaced by a fresh one before the new
 * run starts, and the wrapper swallows exceptions raised once the token is cancelled. Three lock
 * objects guard the latest parameter, the parameter of the started run and the inner command
 * reference. IsExecuting notifications are forwarded from whichever inner command is current.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Commands;
using MvvmCross.ViewModels;

namespace Assistant.Common.Commands;

/// <summary>
/// Command that executes its async action waiting debounce interval defined in constructor and cancels its previous execution if it is executing.
/// </summary>
public class SafeDebouncedCommand<TParameter> : MvxNotifyPropertyChanged, ISafeDebouncedCommand<TParameter>
    where TParameter : IComparable<TParameter>
{
    private readonly TimeSpan debounceInterval;
    private readonly Func<TParameter, CancellationToken, Task> execute;
    private readonly Func<TParameter, bool> canExecute;

    /// <summary>
    /// Parameter of the most recent Execute call. Each delayed call compares its own parameter
    /// against it to learn whether it is still the latest.
    /// </summary>
    private TParameter lastConsumedParameter;
    /// <summary>
    /// Parameter of the run that was last started. It is checked so that an equal request is not
    /// started again while that run is still executing.
    /// </summary>
    private TParameter currentExecutionParameter;
    /// <summary>
    /// Replaced whenever a new run must start while this one executes; the swap happens under
    /// commandLocker.
    /// </summary>
    private SafeAsyncCommand<TParameter> currentCommand;

    private readonly object lastConsumedParameterLocker = new();
    private readonly object executionParameterLocker = new();
    private readonly object commandLocker = new();

    /// <summary>
    /// Creates <see cref="SafeDebouncedCommand{TParameter}"/>
    /// </summary>
    /// <param name="debounceInterval">The amount of time to wait before executing the most recent execution action.</param>
    /// <param name="execute">The async action to execute with debouncing</param>
    /// <param name="canExecute">The indicator whether the command can be executed.</param>
    public SafeDebouncedCommand(TimeSpan debounceInterval, Func<TParameter, CancellationToken, Task> execute, Func<TParameter, bool> canExecute = null)
    {
        this.debounceInterval = debounceInterval;
        this.execute = execute;
        this.canExecute = canExecute;

        currentCommand = ConstructNewCommand();
    }

    #region ICommand members

    public bool CanExecute(object parameter)
    {
        return CanExecute((TParameter)parameter);
    }

    public bool CanExecute(TParameter parameter)
    {
        // Delegates to the current inner command, which was built with the optional canExecute
        // predicate.
        return currentCommand.CanExecute(parameter);
    }

    #endregion

    public void Cancel()
    {
        lock (commandLocker)
        {
            currentCommand.Cancel();
        }
    }

    public bool IsExecuting
    {
        get
        {
            return currentCommand.IsExecuting;
        }
    }

    /// <summary>
    /// Raises on the current inner command first, then on this command's own CanExecuteChanged
    /// event.
    /// </summary>
    public void RaiseCanExecuteChanged()
    {
        currentCommand.RaiseCanExecuteChanged();
        CanExecuteChanged?.Invoke(this, System.EventArgs.Empty);
    }

    public bool ShouldAlwaysRaiseCECOnUserInterfaceThread
    {
        get
        {
            return ShouldAlwaysRaiseInpcOnUserInterfaceThread();
        }
        set
        {
            ShouldAlwaysRaiseInpcOnUserInterfaceThread(value);
        }
    }

    public void Execute(object parameter)
    {
        Execute((TParameter)parameter);
    }

    public event EventHandler CanExecuteChanged;

    /// <summary>
    /// async void matches the ICommand shape, so callers cannot await it; progress is visible only
    /// through IsExecuting.
    /// </summary>
    public async void Execute(TParameter parameter)
    {
        await ExecuteWithDebouncingAsync(parameter);
    }

    internal void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value)
    {
        base.ShouldAlwaysRaiseInpcOnUserInterfaceThread(value);
        currentCommand.ShouldAlwaysRaiseCECOnUserInterfaceThread = value;
    }

    private SafeAsyncCommand<TParameter> ConstructNewCommand()
    {
        // The execute delegate is wrapped so that exceptions thrown after its token was cancelled
        // do not propagate.
        var safeCommand = new SafeAsyncCommand<TParameter>(SuppressTaskCanceledException(execute), canExecute, false);
        // Subscribing here lets this object forward IsExecuting changes.
        // ExecuteWithDebouncingAsync unsubscribes a replaced command, so its later notifications
        // are not forwarded.
        safeCommand.PropertyChanged += RaiseIsExecutingPropertyChange;

        return safeCommand;
    }

    private void RaiseIsExecutingPropertyChange(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IsExecuting))
        {
            RaisePropertyChanged(nameof(IsExecuting));
        }
    }

    private static Func<TParameter, CancellationToken, Task> SuppressTaskCanceledException(Func<TParameter, CancellationToken, Task> execute)
    {
        return async (TParameter parameter, CancellationToken cancellationToken) =>
        {
            try
            {
                await execute.Invoke(parameter, cancellationToken);
            }
            catch when (cancellationToken.IsCancellationRequested) { }
        };
    }

    private async Task ExecuteWithDebouncingAsync(TParameter parameter)
    {
        lock (lastConsumedParameterLocker)
        {
            lastConsumedParameter = parameter;
        }

        // Example with 800 ms: typing "a", "ab" and "abc" 200 ms apart leaves
        // lastConsumedParameter as "abc". After their delays, only the "abc" call passes
        // IsParameterActual, and the other two return.
        await Task.Delay(debounceInterval);

        // IsParameterActual runs first, so a stale call never changes currentExecutionParameter.
        if (!IsParameterActual(parameter) || !TryUpdateExecutionParameter(parameter))
        {
            return;
        }

        if (currentCommand.IsExecuting)
        {
            // The new command is built before taking the lock, so the locked section only cancels,
            // unsubscribes and swaps references.
            var newCommand = ConstructNewCommand();

            lock (commandLocker)
            {
                currentCommand.Cancel();
                currentCommand.PropertyChanged -= RaiseIsExecutingPropertyChange;
                currentCommand = newCommand;
            }
        }

        await currentCommand.ExecuteAsync(parameter, false);
    }

    private bool TryUpdateExecutionParameter(TParameter parameter)
    {
        lock (executionParameterLocker)
        {
            // Returns false only when a run is executing with an equal parameter; the stored
            // parameter then stays unchanged and the caller skips the duplicate. In every other
            // case the parameter is stored and true is returned. A null stored parameter gives a
            // null comparison, which counts as different.
            var shouldUpdateParameter = currentCommand.IsExecuting && currentExecutionParameter?.CompareTo(parameter) == 0;

            if (!shouldUpdateParameter)
            {
                currentExecutionParameter = parameter;
            }

            return !shouldUpdateParameter;
        }
    }

    private bool IsParameterActual(TParameter currentParameter)
    {
        lock (lastConsumedParameterLocker)
        {
            // Both null counts as current. Otherwise a null parameter yields false, and a non-null
            // one is current only if CompareTo returns 0 against the last consumed value.
            if (currentParameter == null && lastConsumedParameter == null)
            {
                return true;
            }

            return currentParameter?.CompareTo(lastConsumedParameter) == 0;
        }
    }
}
