/*
 * Immutable city record with string Id, Name and RegionId, stored exactly as passed with no
 * checks.
 */
namespace Assistant.Data.Entities.Documents.Services.Delivery
{
    public class CityEntity
    {
        public CityEntity(string id, string name, string regionId)
        {
            Id = id;
            Name = name;
            RegionId = regionId;
        }

        public string Id { get; }

        public string Name { get; }

        public string RegionId { get; }
    }
}
