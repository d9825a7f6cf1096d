/*
 * Immutable property value whose hint and url are optional and stay null when omitted.
 */
namespace Assistant.Data.Entities.Assortment.Goods
{
    public class PropertyValueEntity
    {
        public PropertyValueEntity(string value, string hint = null, string url = null)
        {
            Value = value;
            Hint = hint;
            Url = url;
        }

        public string Value { get; }

        public string Hint { get; }

        public string Url { get; }
    }
}
