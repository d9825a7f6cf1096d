/*
 * Describes a filter whose values are not carried inline but are addressed by ValuesUri, with an
 * IsSearch flag alongside. Every other field is passed to, and stored by, the FilterItemEntity
 * base constructor.
 */
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Data.Dtos.Documents.Online.Filtering;

namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class ExternalFilterItemEntity : FilterItemEntity
    {
        public ExternalFilterItemEntity(
            long id,
            string name,
            FilterValueType valueType,
            SortDirections sort,
            bool multiple,
            bool isHide,
            FilterPropertyValueType propertyValueType,
            string valuesUri,
            bool isSearch) : base(id, name, valueType, sort, multiple, isHide, propertyValueType)
        {
            ValuesUri = valuesUri;
            IsSearch = isSearch;
        }

        public bool IsSearch { get; }

        public string ValuesUri { get; }
    }
}
