/*
 * Base online order filter item: id, name, value type, sort direction and display flags.
 */
using Assistant.Converters.Json;
using Assistant.Data.Enums.OnlineOrders;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    /// <summary>
    /// The class-level converter takes over reading and writing of FilterItemDto, so default
    /// property mapping does not drive it.
    /// </summary>
    [JsonConverter(typeof(OnlineOrdersFiltersJsonConverter))]
    public class FilterItemDto {
        public long Id { get; set; }
        public string Name { get; set; }

        [JsonConverter(typeof(SafeEnumJsonConverter<FilterValueType>))]
        public FilterValueType ValueType { get; set; }

        public SortDirections Sort { get; set; }
        public bool Multiple { get; set; }
        public bool IsHide { get; set; }
    }
}
