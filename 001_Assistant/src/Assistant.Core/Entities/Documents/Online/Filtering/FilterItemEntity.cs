/*
 * Holds the fields every filter shares, all set once by the constructor with no checks. The bool,
 * list, range and external filter entities derive from it and add their own value payload. Code
 * holding a FilterItemEntity must cast it to reach that payload.
 */
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Data.Dtos.Documents.Online.Filtering;

namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class FilterItemEntity
    {
        public FilterItemEntity(
            long id,
            string name,
            FilterValueType valueType,
            SortDirections sort,
            bool multiple,
            bool isHide,
            FilterPropertyValueType propertyValueType)
        {
            Id = id;
            Name = name;
            ValueType = valueType;
            Sort = sort;
            Multiple = multiple;
            IsHide = isHide;
            PropertyValueType = propertyValueType;
        }
        public long Id { get; }

        public string Name { get; }

        public FilterValueType ValueType { get; }

        public SortDirections Sort { get; }

        public bool Multiple { get; }

        public bool IsHide { get; }

        public FilterPropertyValueType PropertyValueType { get; }
    }
}
