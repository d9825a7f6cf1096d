// Stand-in for MvvmCross (MvvmCross.Commands): ICommand implementations (sync and async, cancelable), raising
// CanExecuteChanged on the UI thread when asked to.
using System.Windows.Input;
using MvvmCross.Base;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();

        void Execute();
    }

    public class MvxCommandBase
    {
        /// <summary>
        /// Handlers are kept here as strong references, so a subscriber stays alive until it
        /// unsubscribes. MvvmCross by default holds CanExecuteChanged handlers weakly through its
        /// weak command helper.
        /// </summary>
        private readonly List<EventHandler> canExecuteHandlers = new();

        public bool ShouldAlwaysRaiseCECOnUserInterfaceThread { get; set; } = true;

        public event EventHandler? CanExecuteChanged
        {
            add
            {
                if (value != null)
                    lock (canExecuteHandlers)
                        canExecuteHandlers.Add(value);
            }
            remove
            {
                if (value != null)
                    lock (canExecuteHandlers)
                        canExecuteHandlers.Remove(value);
            }
        }

        public void RaiseCanExecuteChanged()
        {
            if (ShouldAlwaysRaiseCECOnUserInterfaceThread)
                MvxMainThread.Run(RaiseCanExecuteChangedNow);
            else
                RaiseCanExecuteChangedNow();
        }

        private void RaiseCanExecuteChangedNow()
        {
            EventHandler[] handlers;
            lock (canExecuteHandlers)
                handlers = canExecuteHandlers.ToArray();
            foreach (var handler in handlers)
                handler(this, EventArgs.Empty);
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action execute;
        private readonly Func<bool>? canExecute;

        public MvxCommand(Action execute, Func<bool>? canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public bool CanExecute(object? parameter) => canExecute == null || canExecute();

        public void Execute() => Execute(null);

        public void Execute(object? parameter)
        {
            if (CanExecute(parameter))
                execute();
        }
    }

    /// <summary>Async command base: runs <see cref="ExecuteAsyncImpl"/>, one run at a time unless concurrent runs are allowed,
    /// with a token that <see cref="Cancel"/> cancels.</summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly object gate = new();
        private readonly bool allowConcurrentExecutions;
        private CancellationTokenSource? cancellationTokenSource;
        private int concurrentExecutions;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions = false)
        {
            this.allowConcurrentExecutions = allowConcurrentExecutions;
        }

        protected CancellationToken CancelToken => cancellationTokenSource?.Token ?? CancellationToken.None;

        public bool IsRunning => concurrentExecutions > 0;

        public void Cancel()
        {
            lock (gate)
                cancellationTokenSource?.Cancel();
        }

        public bool CanExecute(object? parameter)
        {
            if (!allowConcurrentExecutions && IsRunning)
                return false;
            return CanExecuteImpl(parameter);
        }

        public async void Execute(object? parameter)
        {
            try
            {
                await ExecuteAsync(parameter, true).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                MvxTrace.Error("Async command failed: {0}", exception);
            }
        }

        protected async Task ExecuteAsync(object? parameter, bool hideCanceledException)
        {
            if (!CanExecuteImpl(parameter))
                return;

            lock (gate)
            {
                if (!allowConcurrentExecutions && concurrentExecutions > 0)
                    return;
                concurrentExecutions++;
                if (concurrentExecutions == 1 || cancellationTokenSource == null)
                    cancellationTokenSource = new CancellationTokenSource();
            }
            RaiseCanExecuteChanged();

            try
            {
                await ExecuteAsyncImpl(parameter).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (hideCanceledException)
            {
            }
            finally
            {
                lock (gate)
                {
                    concurrentExecutions--;
                    if (concurrentExecutions == 0)
                    {
                        cancellationTokenSource?.Dispose();
                        cancellationTokenSource = null;
                    }
                }
                RaiseCanExecuteChanged();
            }
        }

        protected abstract bool CanExecuteImpl(object? parameter);

        protected abstract Task ExecuteAsyncImpl(object? parameter);
    }

    /// <summary>Placeholder the linker hint file constructs; builds nothing.</summary>
    public class MvxCommandCollectionBuilder
    {
    }
}
