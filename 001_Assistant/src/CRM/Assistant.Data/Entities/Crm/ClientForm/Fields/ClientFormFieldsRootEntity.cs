/*
 * Response wrapper whose payload is a ClientFormFieldsEntity, passing status, messages and data
 * unchanged to CrmRootEntity.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Crm.Abstract;

namespace Assistant.Data.Entities.Crm.ClientForm.Fields
{
    public class ClientFormFieldsRootEntity : CrmRootEntity<ClientFormFieldsEntity>
    {
        public ClientFormFieldsRootEntity(CrmResponseStatus status, List<string> message, ClientFormFieldsEntity data)
            : base(status, message, data)
        {
        }
    }
}
