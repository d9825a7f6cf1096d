/*
 * Pairs a numeric key with an array of numeric values; the array is kept as passed.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class PinnedFilterEntity
    {
        public PinnedFilterEntity(long key, long[] values)
        {
            Key = key;
            Values = values;
        }

        public long Key { get; }

        public long[] Values { get; }
    }
}
