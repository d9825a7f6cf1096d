/*
 * Contracts for synchronous commands, either parameterless or with a typed parameter. The
 * object-taking members from ICommand are declared again with Obsolete set to error, so calling
 * them through these interfaces fails to compile. Callers that hold only an ICommand reference can
 * still call them.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace RENRILIO.Commands;

public interface ISafeCommand : INotifyPropertyChanged, IRaiseCanExecuteChanged, ICommand
{
    void Execute();
    bool CanExecute();
    
    bool IsExecuting { get; }
    
    [System.Obsolete("Use ISafeCommand<T> to pass a parameter", true)]
    void Execute(object parameter);
    [System.Obsolete("Use ISafeCommand<T> to pass a parameter", true)]
    bool CanExecute(object parameter);
}

public interface ISafeCommand<in TParameter> : INotifyPropertyChanged, IRaiseCanExecuteChanged, ICommand
{
    void Execute(TParameter parameter);
    bool CanExecute(TParameter parameter);

    [System.Obsolete("Use the strongly typed version of Execute instead", true)]
    void Execute(object parameter);
    [System.Obsolete("Use the strongly typed version of CanExecute instead", true)]
    bool CanExecute(object parameter);
}
