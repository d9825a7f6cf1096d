/*
 * Helpers for raising a plain EventHandler and for turning an event subscription into an
 * IDisposable. The typed overloads only fix the handler type and forward to the generic method,
 * which adds the handler at once and returns a disposable that removes the same handler.
 */
using System.Collections.Specialized;
using System.Reactive.Disposables;

namespace RENRILIO.Extensions;

public static class EventHandlerExtensions
{
    /// <summary>
    /// A null delegate, meaning no subscribers, does nothing; subscribers receive EventArgs.Empty.
    /// </summary>
    public static void Raise(this EventHandler eventHandler, object sender)
        => eventHandler?.Invoke(sender, System.EventArgs.Empty);

    public static IDisposable SubscribeToEvent<TSource>(this TSource source, EventHandler handler,
        Action<TSource, EventHandler> addHandler, Action<TSource, EventHandler> removeHandler)
        => source.SubscribeToEvent<TSource, System.EventArgs, EventHandler>(handler, addHandler, removeHandler);

    public static IDisposable SubscribeToEvent<TSource>(this TSource source, NotifyCollectionChangedEventHandler handler,
        Action<TSource, NotifyCollectionChangedEventHandler> addHandler, Action<TSource, NotifyCollectionChangedEventHandler> removeHandler)
        => source.SubscribeToEvent<TSource, NotifyCollectionChangedEventArgs, NotifyCollectionChangedEventHandler>(handler, addHandler, removeHandler);

    public static IDisposable SubscribeToEvent<TSource, TEventArgs>(this TSource source, EventHandler<TEventArgs> handler,
        Action<TSource, EventHandler<TEventArgs>> addHandler, Action<TSource, EventHandler<TEventArgs>> removeHandler)
        => source.SubscribeToEvent<TSource, TEventArgs, EventHandler<TEventArgs>>(handler, addHandler, removeHandler);

    /// <summary>
    /// Adds <paramref name="handler"/> to the event of <paramref name="source"/>; disposing the result removes it.
    /// </summary>
    public static IDisposable SubscribeToEvent<TSource, TEventArgs, THandler>(this TSource source, THandler handler,
        Action<TSource, THandler> addHandler, Action<TSource, THandler> removeHandler)
        where THandler : Delegate
    {
        // A null source subscribes nothing and returns an Rx disposable that does nothing, so
        // callers can dispose the result in every case.
        if (source is null)
            return Disposable.Empty;

        addHandler(source, handler);
        // The closure captures the source and the handler, so the delegate instance that was added
        // is the one removed. Disposable.Create runs its action only on the first dispose, so
        // removal happens once.
        return Disposable.Create(() => removeHandler(source, handler));
    }
}
