/*
 * One value of type T in a list filter, with an id and a selection flag.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class FilterValueDto<T> {
        public long Id { get; set; }
        public T Value { get; set; }
        public bool IsSelected { get; set; }
    }
}
