using System.Collections.Generic;

namespace Assistant.Data.Entities.Assortment.Goods
{
    public class GroupPropertyEntity
    {
        public GroupPropertyEntity(string id, string name, IEnumerable<PropertyValueEntity> propertyValues)
        {
            Id = id;
            Name = name;
            PropertyValues = propertyValues;
        }

        public string Id { get; }

        public string Name { get; }

        public IEnumerable<PropertyValueEntity> PropertyValues { get; }
    }
}
