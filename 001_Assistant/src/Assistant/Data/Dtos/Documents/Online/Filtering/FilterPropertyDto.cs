/*
 * Pair of a key and an untyped value; OnlineOrderFilterDto sends a list of these.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class FilterPropertyDto {
        public string Key { get; set; }
        public object Value { get; set; }
    }
}
