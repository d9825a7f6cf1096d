/*
 * Immutable code and value pair; Value is typed object, so it can hold any type.
 */
namespace Assistant.Data.Entities.Crm.ClientForm.Fields
{
    public class ConditionItemEntity
    {
        public ConditionItemEntity(string code, object value)
        {
            Code = code;
            Value = value;
        }

        public string Code { get; }
        
        public object Value { get; }
    }
}
