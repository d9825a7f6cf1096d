/*
 * Abstract base for client form fields. It holds the field type, code, required flag and field
 * name, all fixed by the protected constructor that derived field classes call.
 */
using Assistant.Data.Enums.ClientForm;

namespace Assistant.Data.Entities.Crm.Abstract
{
    public abstract class BaseClientFormFieldEntity
    {
        protected BaseClientFormFieldEntity(ClientFormFieldType type, string code, bool isRequired, string fieldName)
        {
            Type = type;
            Code = code;
            IsRequired = isRequired;
            FieldName = fieldName;
        }

        public ClientFormFieldType Type { get; }
        
        public string Code { get; }
        
        public bool IsRequired { get; }
        
        public string FieldName { get; }
    }
}
