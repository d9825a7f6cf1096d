// Stand-in for MvvmCross (MvvmCross, MvvmCross.Base, MvvmCross.Exceptions, MvvmCross.Logging): the Mvx entry point, singletons,
// value event args, exceptions and the main-thread dispatcher used by property-changed events and bindings.
using System.Globalization;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Logging;

namespace MvvmCross
{
    /// <summary>Static access to the app's IoC container (created on first use).</summary>
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider => MvxSingleton<IMvxIoCProvider>.Instance ?? MvxIoCProvider.Initialize();
    }
}

namespace MvvmCross.Base
{
    public abstract class MvxSingleton : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }

    /// <summary>One instance per interface: the first constructed object becomes <see cref="Instance"/>.</summary>
    public abstract class MvxSingleton<TInterface> : MvxSingleton where TInterface : class
    {
        public static TInterface? Instance { get; private set; }

        protected MvxSingleton()
        {
            if (Instance != null)
                throw new MvvmCross.Exceptions.MvxException("You cannot create more than one instance of MvxSingleton<{0}>", typeof(TInterface).Name);
            Instance = this as TInterface ?? throw new InvalidCastException($"{GetType().Name} is not a {typeof(TInterface).Name}");
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && ReferenceEquals(Instance, this))
                Instance = null;
            base.Dispose(isDisposing);
        }
    }

    public static class MvxDisposableExtensions
    {
        public static void DisposeIfDisposable(this object? thing)
        {
            if (thing is IDisposable disposable)
                disposable.Dispose();
        }
    }

    /// <summary>Diagnostics of the stand-in, written to <see cref="MvxLog.Sink"/>.</summary>
    public static class MvxTrace
    {
        public static void Warning(string format, params object?[] args) => Write("Warning", format, args);

        public static void Error(string format, params object?[] args) => Write("Error", format, args);

        private static void Write(string level, string format, object?[] args)
            => MvxLog.Sink(level, args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
    }

    public class MvxValueEventArgs<T> : EventArgs
    {
        public MvxValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    /// <summary>Runs actions on the app's UI thread.</summary>
    public interface IMvxMainThreadAsyncDispatcher
    {
        bool IsOnMainThread { get; }

        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);

        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    /// <summary>Dispatcher used when the platform registered none: runs everything inline on the calling thread.</summary>
    public class MvxInlineMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public virtual bool IsOnMainThread => true;

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            return ExecuteOnMainThreadAsync(() =>
            {
                action();
                return Task.CompletedTask;
            }, maskExceptions);
        }

        public async Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            try
            {
                await action().ConfigureAwait(false);
            }
            catch (Exception exception) when (maskExceptions)
            {
                MvxTrace.Error("Exception masked on main thread: {0}", exception);
            }
        }
    }

    /// <summary>Finds the UI dispatcher registered in IoC (the platform's), else runs inline.</summary>
    public static class MvxMainThread
    {
        private static readonly IMvxMainThreadAsyncDispatcher Inline = new MvxInlineMainThreadDispatcher();

        public static IMvxMainThreadAsyncDispatcher Dispatcher
        {
            get
            {
                var provider = MvxSingleton<IMvxIoCProvider>.Instance;
                if (provider != null && provider.TryResolve<IMvxMainThreadAsyncDispatcher>(out var dispatcher) && dispatcher != null)
                    return dispatcher;
                return Inline;
            }
        }

        /// <summary>Runs the action now when on the UI thread, else queues it there.</summary>
        public static void Run(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher.IsOnMainThread)
                action();
            else
                dispatcher.ExecuteOnMainThreadAsync(action);
        }
    }

}

namespace MvvmCross.Logging
{
    /// <summary>Where the stand-in's diagnostics go: Trace by default; the platform may set its own sink (level, message).</summary>
    public static class MvxLog
    {
        public static Action<string, string> Sink { get; set; } = (level, message) => System.Diagnostics.Trace.WriteLine($"MvvmCross {level}: {message}");
    }
}

namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException()
        {
        }

        public MvxException(string message)
            : base(message)
        {
        }

        public MvxException(string messageFormat, params object?[] messageFormatArguments)
            : base(Format(messageFormat, messageFormatArguments))
        {
        }

        public MvxException(Exception innerException, string messageFormat, params object?[] formatArguments)
            : base(Format(messageFormat, formatArguments), innerException)
        {
        }

        private static string Format(string format, object?[] args)
            => args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
    }

    public static class MvxExceptionExtensions
    {
        /// <summary>Wraps an exception in an <see cref="MvxException"/> carrying a formatted message.</summary>
        public static Exception MvxWrap(this Exception exception, string messageFormat, params object?[] formatArguments)
            => new MvxException(exception, messageFormat, formatArguments);

        public static Exception MvxWrap(this Exception exception)
            => exception is MvxException ? exception : new MvxException(exception, exception.Message);
    }
}
