/*
 * Immutable tag with an int id and a name, listed in ClientFormEditFieldEntity.Tags.
 */
namespace Assistant.Data.Entities.Crm.ClientForm.Fields
{
    public class ClientFormTagFieldEntity
    {
        public ClientFormTagFieldEntity(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }
        
        public string Name { get; }
    }
}
