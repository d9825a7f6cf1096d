/*
 * Adds a single BoolFilterValueEntity to the shared filter fields, so a boolean filter carries one
 * value with its own id and selected flag. The base constructor stores the common fields, and this
 * one stores only Value.
 */
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Data.Dtos.Documents.Online.Filtering;

namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class BoolFilterItemEntity : FilterItemEntity
    {
        public BoolFilterItemEntity(
            long id,
            string name,
            FilterValueType valueType,
            SortDirections sort,
            bool multiple,
            bool isHide,
            FilterPropertyValueType propertyValueType,
            BoolFilterValueEntity value) : base(id, name, valueType, sort, multiple, isHide, propertyValueType)
        {
            Value = value;
        }

        public BoolFilterValueEntity Value { get; }
    }
}
