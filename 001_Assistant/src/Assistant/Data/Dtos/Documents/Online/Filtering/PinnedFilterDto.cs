/*
 * A long key paired with an array of long values.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class PinnedFilterDto {
        public long[] Values { get; set; }
        public long Key { get; set; }
    }
}
