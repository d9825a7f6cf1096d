/*
 * Holds one end of a range: a name, an id, the typed value, and whether that end is currently
 * selected.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class RangeValueEntity<T>
    {
        public RangeValueEntity(string name, long id, T value, bool isSelected)
        {
            Name = name;
            Id = id;
            Value = value;
            IsSelected = isSelected;
        }

        public string Name { get; }

        public long Id { get; }

        public T Value { get; }

        public bool IsSelected { get; }
    }
}
