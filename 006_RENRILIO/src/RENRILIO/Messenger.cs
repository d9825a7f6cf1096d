/*
 * A thin wrapper over the MvvmCross messenger that limits publishing and subscribing to Message
 * subclasses; disposing a returned token ends its subscription.
 */
using System;
using RENRILIO.Messengers.Messages;
using MvvmCross.Plugin.Messenger;

namespace RENRILIO.Messengers
{
    public class Messenger : IMessenger
    {
        private readonly IMvxMessenger mvxMessenger;

        public Messenger(IMvxMessenger mvxMessenger)
        {
            this.mvxMessenger = mvxMessenger;
        }

        public void Publish<TMessage>(TMessage message) where TMessage : Message
        {
            this.mvxMessenger.Publish(message);
        }

        public IDisposable Subscribe<TMessage>(Action<TMessage> action)
            where TMessage : Message
        {
            return this.mvxMessenger.Subscribe(action);
        }

        public IDisposable Subscribe<TMessage>(Action<TMessage> action, Func<TMessage, bool> condition)
            where TMessage : Message
        {
            // In the filtered variant, the action is wrapped in a delegate that checks the
            // condition first. A null condition lets every message through, and a null action does
            // nothing.
            return this.mvxMessenger.Subscribe<TMessage>(message =>
            {
                var isConditionSatisfied = condition?.Invoke(message) ?? true;
                if (!isConditionSatisfied)
                {
                    return;
                }

                action?.Invoke(message);
            });
        }
    }
}
