/*
 * Carries a selected city id in a public mutable field that the constructor sets.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages.Services
{
    public class ServiceDocumentsCitySelectedMessage : Message
    {
        public string CityId;
        
        public ServiceDocumentsCitySelectedMessage(object sender, string cityId) : base(sender)
        {
            CityId = cityId;
        }
    }
}
