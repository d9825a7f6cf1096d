/*
 * Name and untyped value pair, held as one field of a RequestEntity.
 */
namespace Assistant.Data.Entities.Documents.Services.QuickAction
{
    public class FieldEntity
    {
        public FieldEntity(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }
}
