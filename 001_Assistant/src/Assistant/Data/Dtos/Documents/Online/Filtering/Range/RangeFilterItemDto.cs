/*
 * Filter item whose range limits, interval and selection live in Settings.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class RangeFilterItemDto<T, T1> : FilterItemDto {
        public RangeSettingsFilterDto<T, T1> Settings { get; set; }
    }
}
