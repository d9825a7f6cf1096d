/*
 * Holds one boolean filter option: its id, the boolean it stands for, and whether it is currently
 * selected.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class BoolFilterValueEntity
    {
        public BoolFilterValueEntity(long id, bool value, bool isSelected)
        {
            Id = id;
            Value = value;
            IsSelected = isSelected;
        }

        public long Id { get; }

        public bool Value { get; }

        public bool IsSelected { get; }
    }
}
