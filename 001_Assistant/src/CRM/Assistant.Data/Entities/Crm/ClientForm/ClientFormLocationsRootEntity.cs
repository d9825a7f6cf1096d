/*
 * Response wrapper whose payload is a list of ClientFormLocationEntity; status, messages and list
 * pass unchanged to CrmRootEntity.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Crm.Abstract;

namespace Assistant.Data.Entities.Crm.ClientForm
{
    public class ClientFormLocationsRootEntity : CrmRootEntity<List<ClientFormLocationEntity>>
    {
        public ClientFormLocationsRootEntity(CrmResponseStatus status, List<string> message, List<ClientFormLocationEntity> data)
            : base(status, message, data)
        {
        }
    }
}
