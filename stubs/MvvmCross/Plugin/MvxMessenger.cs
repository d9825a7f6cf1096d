// Stand-in for MvvmCross.Plugin.Messenger (MvvmCross.Plugin.Messenger): a publish/subscribe hub for messages;
// a subscription lasts until its token is disposed.
namespace MvvmCross.Plugin.Messenger
{
    /// <summary>
    /// Publishing picks, under a lock, each subscription whose type the message matches, then calls
    /// its action outside the lock.
    /// </summary>
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private Action? disposeMe;

        public MvxSubscriptionToken(Guid id, Action disposeMe)
        {
            Id = id;
            this.disposeMe = disposeMe;
        }

        public Guid Id { get; }

        public void Dispose()
        {
            Interlocked.Exchange(ref disposeMe, null)?.Invoke();
        }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    /// <summary>Delivers each published message to the subscribers of its type and of its base types.</summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<(Guid Id, Type MessageType, Action<MvxMessage> Action)> subscriptions = new();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            var id = Guid.NewGuid();
            lock (subscriptions)
                subscriptions.Add((id, typeof(TMessage), message => deliveryAction((TMessage)message)));
            return new MvxSubscriptionToken(id, () =>
            {
                lock (subscriptions)
                    subscriptions.RemoveAll(s => s.Id == id);
            });
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            Action<MvxMessage>[] targets;
            lock (subscriptions)
                targets = subscriptions.Where(s => s.MessageType.IsInstanceOfType(message)).Select(s => s.Action).ToArray();
            foreach (var action in targets)
                action(message);
        }
    }
}
