/*
 * Editable form field definition with its tags. A null or omitted tag list becomes a new empty
 * list, and the property has no setter, so Tags is never null.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Crm.Abstract;
using Assistant.Data.Enums.ClientForm;

namespace Assistant.Data.Entities.Crm.ClientForm.Fields
{
    public class ClientFormEditFieldEntity: BaseClientFormFieldEntity
    {
        public ClientFormEditFieldEntity(ClientFormFieldType type, string code, bool isRequired,
            string fieldName, List<ClientFormTagFieldEntity> tags = null)
            : base(type, code, isRequired, fieldName)
        {
            Tags = tags ?? new List<ClientFormTagFieldEntity>();
        }

        public List<ClientFormTagFieldEntity> Tags { get; }
    }
}
