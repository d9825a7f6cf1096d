/*
 * Carries only its sender, signalling a Wdc update for service documents.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages.Services
{
    public class ServiceDocumentsWdcUpdatedMessage : Message
    {
        public ServiceDocumentsWdcUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
