/*
 * Carries only its sender, signalling that the service documents customer was updated.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages.Services
{
    public class ServiceDocumentsCustomerUpdatedMessage : Message
    {
        public ServiceDocumentsCustomerUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
