/*
 * Immutable code, id and label triple. Id is typed object, so any value fits and value types are
 * boxed.
 */
namespace Assistant.Data.Entities.Crm.ClientForm.Create
{
    public class ClientFormRequestBodyFieldsEntity
    {
        public ClientFormRequestBodyFieldsEntity(string code, object id, string label)
        {
            Code = code;
            Id = id;
            Label = label;
        }

        public string Code { get; }
        
        public object Id { get; }
        
        public string Label { get; }
    }
}
