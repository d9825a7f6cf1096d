/*
 * Describes a filter offering a fixed array of typed options, each a FilterValueEntity<T> with its
 * own selected flag. The array is kept as passed, and the shared fields go to the base class.
 */
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Data.Dtos.Documents.Online.Filtering;


namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class ListFilterItemEntity<T> : FilterItemEntity
    {
        public ListFilterItemEntity(
            long id,
            string name,
            FilterValueType valueType,
            SortDirections sort,
            bool multiple,
            bool isHide,
            FilterPropertyValueType propertyValueType,
            FilterValueEntity<T>[] values) : base(id, name, valueType, sort, multiple, isHide, propertyValueType)
        {
            Values = values;
        }

        public FilterValueEntity<T>[] Values { get; }
    }
}
