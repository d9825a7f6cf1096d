/*
 * Pairs a string key with an untyped value that readers must cast back to its real type.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class FilterPropertyEntity
    {
        public FilterPropertyEntity(string key, object value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public object Value { get; }
    }
}
