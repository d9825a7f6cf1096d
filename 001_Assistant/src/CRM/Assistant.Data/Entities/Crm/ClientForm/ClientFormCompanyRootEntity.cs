/*
 * Response wrapper whose payload is a single ClientFormCompanyEntity; it only forwards status,
 * messages and data to CrmRootEntity.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Crm.Abstract;

namespace Assistant.Data.Entities.Crm.ClientForm
{
    public class ClientFormCompanyRootEntity : CrmRootEntity<ClientFormCompanyEntity>
    {
        public ClientFormCompanyRootEntity(CrmResponseStatus status, List<string> message, ClientFormCompanyEntity data)
            : base(status, message, data)
        {
        }
    }
}
