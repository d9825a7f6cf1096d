/*
 * Describes a range filter. Besides the shared fields passed to FilterItemEntity, it carries a
 * RangeSettingsFilterEntity whose bounds use type T and whose interval uses type T1, so the two
 * types can differ.
 */
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Data.Dtos.Documents.Online.Filtering;

namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class RangeFilterItemEntity<T, T1> : FilterItemEntity
    {
        public RangeFilterItemEntity(
            long id,
            string name,
            FilterValueType valueType,
            SortDirections sort,
            bool multiple,
            bool isHide,
            FilterPropertyValueType propertyValueType,
            RangeSettingsFilterEntity<T, T1> settings) : base(id, name, valueType, sort, multiple, isHide, propertyValueType)
        {
            Settings = settings;
        }
        public RangeSettingsFilterEntity<T, T1> Settings { get; }
    }
}
