// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.WeakSubscription): WeakSubscribe by event name
// on views and other objects (the same subscriptions as MvvmCross.WeakSubscription's); the subscription does not keep
// the subscriber alive and ends on Dispose.
using MvvmCross.WeakSubscription;

namespace MvvmCross.Platforms.Android.WeakSubscription
{
    public static class MvxAndroidWeakSubscriptionExtensions
    {
        public static MvxWeakEventSubscription<TSource> WeakSubscribe<TSource>(this TSource source, string eventName, EventHandler eventHandler)
            where TSource : class
            => MvxWeakSubscriptionExtensions.WeakSubscribe(source, eventName, eventHandler);

        public static MvxWeakEventSubscription<TSource, TEventArgs> WeakSubscribe<TSource, TEventArgs>(this TSource source, string eventName, EventHandler<TEventArgs> eventHandler)
            where TSource : class
            => MvxWeakSubscriptionExtensions.WeakSubscribe(source, eventName, eventHandler);
    }
}
