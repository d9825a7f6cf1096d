/*
 * Response wrapper carrying a ClientFormEntity payload; it only passes its arguments to
 * CrmRootEntity.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Crm.Abstract;

namespace Assistant.Data.Entities.Crm.ClientForm
{
    public class ClientFormRootEntity: CrmRootEntity<ClientFormEntity>
    {
        public ClientFormRootEntity(CrmResponseStatus status, List<string> message, ClientFormEntity data)
            : base(status, message, data)
        {
        }
    }
}
