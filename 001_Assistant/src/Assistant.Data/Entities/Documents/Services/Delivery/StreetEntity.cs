/*
 * Immutable street record with id, name, prefix, district, city id and full name; FullName is
 * passed in separately rather than built from Prefix and Name.
 */
namespace Assistant.Data.Entities.Documents.Services.Delivery
{
    public class StreetEntity
    {
        public StreetEntity(string id, string name, string prefix, string district, string cityId, string fullName)
        {
            Id = id;
            Name = name;
            Prefix = prefix;
            District = district;
            CityId = cityId;
            FullName = fullName;
        }

        public string Id { get; }
        
        public string Prefix { get; }
        
        public string Name { get; }

        public string District { get; }

        public string CityId { get; }
        
        public string FullName { get; }
    }
}
