/*
 * Holds one selectable filter option of any type T, with its id and whether it is currently
 * selected.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class FilterValueEntity<T>
    {
        public FilterValueEntity(long id, T value, bool isSelected)
        {
            Id = id;
            Value = value;
            IsSelected = isSelected;
        }

        public long Id { get; }

        public T Value { get; }

        public bool IsSelected { get; }
    }
}
