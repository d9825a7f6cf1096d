/*
 * Contracts for commands that run asynchronously, can be cancelled and report whether they are
 * executing; the generic form takes a typed parameter, and ExecuteAsync can hide a cancellation
 * exception.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RENRILIO.Commands;

public interface ISafeAsyncCommand : ICommand, INotifyPropertyChanged, IRaiseCanExecuteChanged
{
    Task ExecuteAsync(bool hideCanceledException = false);

    void Cancel();

    bool IsExecuting { get; }
}

public interface ISafeAsyncCommand<in TParameter> : ICommand, INotifyPropertyChanged, IRaiseCanExecuteChanged
{
    bool CanExecute(TParameter parameter);

    Task ExecuteAsync(TParameter parameter, bool hideCanceledException = false);

    void Cancel();

    bool IsExecuting { get; }
}
