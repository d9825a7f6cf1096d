/*
 * Immutable id and label pair; lists of it form the payload of ClientFormLocationsRootEntity.
 */
namespace Assistant.Data.Entities.Crm.ClientForm
{
    public class ClientFormLocationEntity
    {
        public ClientFormLocationEntity(long id, string label)
        {
            Id = id;
            Label = label;
        }

        public long Id { get; }
        
        public string Label { get; }
    }
}
