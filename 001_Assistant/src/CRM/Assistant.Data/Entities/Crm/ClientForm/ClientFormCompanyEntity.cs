/*
 * Immutable company record with id, name and Edrpou; Edrpou is a nullable long and may be absent.
 */
namespace Assistant.Data.Entities.Crm.ClientForm
{
    public class ClientFormCompanyEntity
    {
        public ClientFormCompanyEntity(long id, string name, long? edrpou)
        {
            Id = id;
            Name = name;
            Edrpou = edrpou;
        }

        public long Id { get; }
        
        public string Name { get; }
        
        public long? Edrpou { get; }
    }
}
