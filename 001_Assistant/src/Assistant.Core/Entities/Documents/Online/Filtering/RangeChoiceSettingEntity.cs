/*
 * Holds Min, Max and the current range, all typed T, plus an interval typed T1, which need not be
 * the same type as T.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class RangeSettingsFilterEntity<T, T1>
    {
        public RangeSettingsFilterEntity(T min, T max, T1 interval, RangeEntity<T> range)
        {
            Min = min;
            Max = max;
            Range = range;
            Interval = interval;
        }

        public T Min { get; }

        public T Max { get; }

        public T1 Interval { get; }

        public RangeEntity<T> Range { get; }
    }
}
