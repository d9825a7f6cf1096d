/*
 * Client form field with its current value. The label argument becomes the base FieldName, and
 * ValueId defaults to -1 when the caller passes none.
 */
using Assistant.Data.Entities.Crm.Abstract;
using Assistant.Data.Enums.ClientForm;

namespace Assistant.Data.Entities.Crm.ClientForm
{
    public class ClientFormFieldEntity : BaseClientFormFieldEntity
    {
        public ClientFormFieldEntity(ClientFormFieldType type, string code, bool required, string label,
            string value, int valueId = -1)
            : base(type, code, required, label)
        {
            Value = value;
            ValueId = valueId;
        }

        public string Value { get; }
        
        public int ValueId { get; }
    }
}
