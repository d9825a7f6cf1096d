/*
 * One range endpoint: a name, an id, a value of T and a selection flag.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class RangeValueDto<T> {
        public string Name { get; set; }
        public long Id { get; set; }
        public T Value { get; set; }
        public bool IsSelected { get; set; }
    }
}
