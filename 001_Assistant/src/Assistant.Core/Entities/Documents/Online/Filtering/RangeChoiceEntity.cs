/*
 * Holds the lower and upper ends of a range, each a RangeValueEntity<T> with its own name, id and
 * selected flag.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class RangeEntity<T>
    {
        public RangeEntity(RangeValueEntity<T> from, RangeValueEntity<T> to)
        {
            From = from;
            To = to;
        }

        public RangeValueEntity<T> From { get; }

        public RangeValueEntity<T> To { get; }
    }
}
