/*
 * Carries only its sender, signalling that service documents section info was updated.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages.Services
{
    public class ServiceDocumentsSectionInfoUpdatedMessage : Message
    {
        public ServiceDocumentsSectionInfoUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
