/*
 * Pairs the editable field definitions with the conditions between them. Both lists are stored as
 * passed and may be null, unlike Tags in ClientFormEditFieldEntity.
 */
using System.Collections.Generic;

namespace Assistant.Data.Entities.Crm.ClientForm.Fields
{
    public class ClientFormFieldsEntity
    {
        public ClientFormFieldsEntity(List<ClientFormEditFieldEntity> fields,
            List<ClientFormEditConditionEntity> conditions)
        {
            Fields = fields;
            Conditions = conditions;
        }
        
        public List<ClientFormEditFieldEntity> Fields {get;}
        
        public List<ClientFormEditConditionEntity> Conditions { get; }
        
    }
}
