/*
 * Bundles a chosen filter as a list of key-value properties together with a sort setting; both are
 * stored as passed, without checks.
 */
using System.Collections.Generic;

using Assistant.Data.Entities.Documents.Online.Sorting;

namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class OnlineOrderFilterEntity
    {
        public OnlineOrderFilterEntity(IList<FilterPropertyEntity> filterProperties, CustomSortEntity sort)
        {
            FilterProperties = filterProperties;
            Sort = sort;
        }

        public IList<FilterPropertyEntity> FilterProperties { get; }

        public CustomSortEntity Sort { get; }
    }
}
