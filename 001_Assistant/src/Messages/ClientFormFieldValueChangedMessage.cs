/*
 * Signals, with only its sender as data, that a client form field changed.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages
{
    public class ClientFormFieldValueChangedMessage : Message
    {
        public ClientFormFieldValueChangedMessage(object sender) : base(sender)
        {
        }
    }
}
