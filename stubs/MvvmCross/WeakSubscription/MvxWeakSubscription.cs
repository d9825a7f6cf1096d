// Stand-in for MvvmCross (MvvmCross.WeakSubscription): event subscriptions by event name that do not keep the
// subscriber alive (the handler's object is held weakly; compiler-made closures are held, else they would vanish),
// ended by Dispose; WeakSubscribe extension methods for events and interactions.
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace MvvmCross.WeakSubscription
{
    public class MvxWeakEventSubscription<TSource, TEventArgs> : IDisposable where TSource : class
    {
        private readonly WeakReference<TSource> sourceReference;
        private readonly EventInfo eventInfo;
        private readonly MethodInfo handlerMethod;
        private readonly WeakReference? weakTarget;
        private readonly object? strongTarget;
        private Delegate? ownHandler;

        public MvxWeakEventSubscription(TSource source, string sourceEventName, EventHandler<TEventArgs> targetEventHandler)
            : this(source, FindEvent(source, sourceEventName), (Delegate)targetEventHandler)
        {
        }

        public MvxWeakEventSubscription(TSource source, EventInfo sourceEventInfo, EventHandler<TEventArgs> targetEventHandler)
            : this(source, sourceEventInfo, (Delegate)targetEventHandler)
        {
        }

        protected MvxWeakEventSubscription(TSource source, string sourceEventName, Delegate targetEventHandler)
            : this(source, FindEvent(source, sourceEventName), targetEventHandler)
        {
        }

        protected MvxWeakEventSubscription(TSource source, EventInfo sourceEventInfo, Delegate targetEventHandler)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (targetEventHandler == null)
                throw new ArgumentNullException(nameof(targetEventHandler));

            sourceReference = new WeakReference<TSource>(source);
            eventInfo = sourceEventInfo;
            handlerMethod = targetEventHandler.Method;
            var target = targetEventHandler.Target;
            // Unlike MvvmCross, which holds every handler target weakly, this stub keeps a
            // compiler-generated closure object alive for as long as the subscription lasts. In
            // MvvmCross a weakly subscribed lambda's closure can be collected, which silently ends
            // that subscription.
            if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                strongTarget = target;
            else if (target != null)
                weakTarget = new WeakReference(target);

            ownHandler = CreateOwnHandler(eventInfo.EventHandlerType!);
            eventInfo.AddEventHandler(source, ownHandler);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            var handler = Interlocked.Exchange(ref ownHandler, null);
            if (handler != null && sourceReference.TryGetTarget(out var source))
                eventInfo.RemoveEventHandler(source, handler);
        }

        protected void OnSourceEvent(object? sender, TEventArgs e)
        {
            object? target = strongTarget;
            if (target == null && weakTarget != null)
            {
                target = weakTarget.Target;
                if (target == null)
                {
                    // The subscriber is gone: the subscription ends.
                    Dispose();
                    return;
                }
            }

            try
            {
                handlerMethod.Invoke(target, new object?[] { sender, e });
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        private Delegate CreateOwnHandler(Type handlerType)
        {
            var invoke = handlerType.GetMethod("Invoke")!;
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var sender = parameters.Length > 0 ? (Expression)Expression.Convert(parameters[0], typeof(object)) : Expression.Constant(null, typeof(object));
            Expression args = parameters.Length > 1 ? Expression.Convert(parameters[1], typeof(TEventArgs)) : Expression.Default(typeof(TEventArgs));
            var call = Expression.Call(Expression.Constant(this), typeof(MvxWeakEventSubscription<TSource, TEventArgs>).GetMethod(nameof(OnSourceEvent), BindingFlags.NonPublic | BindingFlags.Instance)!, sender, args);
            return Expression.Lambda(handlerType, call, parameters).Compile();
        }

        private static EventInfo FindEvent(TSource source, string eventName)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            var found = source.GetType().GetEvent(eventName, flags)
                        ?? typeof(TSource).GetEvent(eventName, flags)
                        ?? typeof(TSource).GetInterfaces().Select(i => i.GetEvent(eventName)).FirstOrDefault(e => e != null);
            return found ?? throw new ArgumentException($"Event '{eventName}' not found on {source.GetType().FullName}", nameof(eventName));
        }
    }

    public class MvxWeakEventSubscription<TSource> : MvxWeakEventSubscription<TSource, EventArgs> where TSource : class
    {
        public MvxWeakEventSubscription(TSource source, string sourceEventName, EventHandler targetEventHandler)
            : base(source, sourceEventName, (Delegate)targetEventHandler)
        {
        }

        public MvxWeakEventSubscription(TSource source, EventInfo sourceEventInfo, EventHandler targetEventHandler)
            : base(source, sourceEventInfo, (Delegate)targetEventHandler)
        {
        }
    }

    /// <summary>Subscription to the Requested event of an <see cref="IMvxInteraction{T}"/>.</summary>
    public class MvxValueEventSubscription<T> : MvxWeakEventSubscription<IMvxInteraction<T>, MvxValueEventArgs<T>>
    {
        public MvxValueEventSubscription(IMvxInteraction<T> source, EventHandler<MvxValueEventArgs<T>> targetEventHandler)
            : base(source, nameof(IMvxInteraction<T>.Requested), targetEventHandler)
        {
        }
    }

    public static class MvxWeakSubscriptionExtensions
    {
        public static MvxWeakEventSubscription<TSource> WeakSubscribe<TSource>(this TSource source, string eventName, EventHandler eventHandler)
            where TSource : class
            => new(source, eventName, eventHandler);

        public static MvxWeakEventSubscription<TSource, TEventArgs> WeakSubscribe<TSource, TEventArgs>(this TSource source, string eventName, EventHandler<TEventArgs> eventHandler)
            where TSource : class
            => new(source, eventName, eventHandler);

        public static MvxValueEventSubscription<T> WeakSubscribe<T>(this IMvxInteraction<T> interaction, EventHandler<MvxValueEventArgs<T>> eventHandler)
            => new(interaction, eventHandler);
    }
}
