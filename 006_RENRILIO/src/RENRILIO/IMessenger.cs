using System;
using RENRILIO.Messengers.Messages;

namespace RENRILIO.Messengers
{
    public interface IMessenger
    {
        void Publish<TMessage>(TMessage message) where TMessage : Message;

        IDisposable Subscribe<TMessage>(Action<TMessage> action)
            where TMessage : Message;
    }
}
