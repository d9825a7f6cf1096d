/*
 * Immutable display group: stores a group name and the list of GroupPropertyEntity items exactly
 * as passed, with no null checks.
 */
using System.Collections.Generic;

namespace Assistant.Data.Entities.Assortment.Goods
{
    public class DisplayPropertiesEntity
    {
        public DisplayPropertiesEntity(string groupName, IList<GroupPropertyEntity> groupProperties)
        {
            GroupName = groupName;
            GroupProperties = groupProperties;
        }

        public string GroupName { get; }

        public IList<GroupPropertyEntity> GroupProperties { get; }
    }
}
