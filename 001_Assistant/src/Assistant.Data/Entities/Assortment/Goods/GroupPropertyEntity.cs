/*
 * Immutable property group: the constructor maps groupCode to Id and groupName to Name, and keeps
 * the property values sequence as the same reference, so a lazy sequence is re-run on each
 * enumeration.
 */
using System.Collections.Generic;

namespace Assistant.Data.Entities.Assortment.Goods
{
    public class GroupPropertyEntity
    {
        public GroupPropertyEntity(string groupCode, string groupName, IEnumerable<PropertyValueEntity> properties)
        {
            Id = groupCode;
            Name = groupName;
            PropertyValues = properties;
        }

        public string Id { get; }

        public string Name { get; }

        public IEnumerable<PropertyValueEntity> PropertyValues { get; }
    }
}
