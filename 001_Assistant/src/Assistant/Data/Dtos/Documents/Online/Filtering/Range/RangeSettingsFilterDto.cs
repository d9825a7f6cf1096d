/*
 * Min and Max are of type T, and Interval is of the separate type T1. Range holds the current
 * selection.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class RangeSettingsFilterDto<T, T1> {
        public T Min { get; set; }
        public T Max { get; set; }
        public T1 Interval { get; set; }
        public RangeDto<T> Range { get; set; }
    }
}
