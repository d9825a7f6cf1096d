/*
 * Asynchronous MVVM commands built on MvvmCross's async command base, one taking a typed parameter
 * and one taking none. The base decides whether a run may start and supplies a cancellation token.
 * Each command runs the user delegate with that token and shows its busy state through
 * IsExecuting, raised via PropertyChanged. Exceptions from the delegate go to Handle instead of
 * faulting the awaited task. Delegates that take no token are wrapped in a lambda that drops it.
 */
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using MvvmCross.Commands;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RENRILIO.Commands
{
    public class SafeAsyncCommand<TParameter> : MvxAsyncCommandBase, ISafeAsyncCommand<TParameter>, ICommand, INotifyPropertyChanged, IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Always non-null after construction; receives the parameter cast from object and the
        /// base's CancelToken.
        /// </summary>
        private readonly Func<TParameter, CancellationToken, Task> execute;
        /// <summary>
        /// Optional; null means the command can always execute.
        /// </summary>
        private readonly Func<TParameter, bool> canExecute;
        private bool isExecuting;

        /// <summary>
        /// allowConcurrentExecutions goes to the base, which decides whether a second run may start
        /// while one is still in flight.
        /// </summary>
        public SafeAsyncCommand(Func<TParameter, CancellationToken, Task> execute, Func<TParameter, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            execute.ThrowIfNull(nameof(execute));
            
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public SafeAsyncCommand(Func<TParameter, Task> execute, Func<TParameter, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            execute.ThrowIfNull(nameof(execute));

            // Adapts a token-less delegate; cancellation requested through the base is never seen
            // by such work.
            this.execute = (parameter, cancellationToken) => execute(parameter);
            this.canExecute = canExecute;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsExecuting
        {
            get => isExecuting;
            private set => SetProperty(ref isExecuting, value);
        }

        /// <summary>
        /// Explicit interface member that forwards to the base property, so the interface and the
        /// base share one setting.
        /// </summary>
        bool IRaiseCanExecuteChanged.ShouldAlwaysRaiseCECOnUserInterfaceThread
        {
            get => base.ShouldAlwaysRaiseCECOnUserInterfaceThread;
            set => base.ShouldAlwaysRaiseCECOnUserInterfaceThread = value;
        }

        /// <summary>
        /// The object parameter is cast to TParameter without a check, so a binding must pass that
        /// type, or null where TParameter allows it.
        /// </summary>
        protected override bool CanExecuteImpl(object parameter)
            => canExecute == null || canExecute((TParameter)parameter);

        protected override async Task ExecuteAsyncImpl(object parameter)
        {
            try
            {
                // Set before awaiting so bindings see the busy state for the whole run.
                IsExecuting = true;
                await execute((TParameter)parameter, CancelToken);
            }
            catch (HandledException ex)
            {
                // The HandledException clause must come before the general Exception clause; both
                // pass the exception to Handle instead of letting it escape.
                ex.Handle();
            }
            catch (Exception ex)
            {
                ex.Handle();
            }
            finally
            {
                // Reset in finally so a failed or cancelled run still clears the busy flag.
                IsExecuting = false;
            }
        }

        /// <summary>
        /// Typed entry point that boxes the parameter and goes through the base, which ends in
        /// CanExecuteImpl.
        /// </summary>
        public bool CanExecute(TParameter parameter)
            => base.CanExecute(parameter);

        public async Task ExecuteAsync(TParameter parameter, bool hideCanceledException = false)
            => await base.ExecuteAsync(parameter, hideCanceledException);

        protected virtual bool SetProperty<TValue>(ref TValue storage, TValue value, [CallerMemberName] string propertyName = "")
            => NotifyPropertyChangedExtensions.SetProperty(this, ref storage, value, propertyName, PropertyChanged);
    }

    /// <summary>
    /// Parameterless twin of the generic class above; the object parameter the base passes in is
    /// ignored.
    /// </summary>
    public class SafeAsyncCommand : MvxAsyncCommandBase, ISafeAsyncCommand, ICommand, INotifyPropertyChanged, IRaiseCanExecuteChanged
    {
        private readonly Func<CancellationToken, Task> execute;
        private readonly Func<bool> canExecute;
        private bool isExecuting;

        public SafeAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            execute.ThrowIfNull(nameof(execute));

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public SafeAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            execute.ThrowIfNull(nameof(execute));

            this.execute = (cancellationToken) => execute();
            this.canExecute = canExecute;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsExecuting
        {
            get => isExecuting;
            private set => SetProperty(ref isExecuting, value);
        }

        bool IRaiseCanExecuteChanged.ShouldAlwaysRaiseCECOnUserInterfaceThread
        {
            get => base.ShouldAlwaysRaiseCECOnUserInterfaceThread;
            set => base.ShouldAlwaysRaiseCECOnUserInterfaceThread = value;
        }

        protected override bool CanExecuteImpl(object parameter)
        => canExecute == null || canExecute();

        protected override async Task ExecuteAsyncImpl(object parameter)
        {
            try
            {
                IsExecuting = true;
                await execute(CancelToken);
            }
            catch (HandledException ex)
            {
                ex.Handle();
            }
            catch (Exception ex)
            {
                ex.Handle();
            }
            finally
            {
                IsExecuting = false;
            }
        }

        /// <summary>
        /// Passes null as the parameter, which ExecuteAsyncImpl ignores; hideCanceledException is
        /// forwarded unchanged.
        /// </summary>
        public async Task ExecuteAsync(bool hideCanceledException = false)
            => await base.ExecuteAsync(null, hideCanceledException);

        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
            => NotifyPropertyChangedExtensions.SetProperty(this, ref storage, value, propertyName, PropertyChanged);
    }
}
