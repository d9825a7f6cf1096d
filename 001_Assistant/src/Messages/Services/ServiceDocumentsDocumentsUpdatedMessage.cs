/*
 * Carries only its sender, signalling that service documents were updated.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages.Services
{
    public class ServiceDocumentsDocumentsUpdatedMessage : Message
    {
        public ServiceDocumentsDocumentsUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
