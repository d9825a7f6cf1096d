/*
 * Base for a metadata property whose name, type and label are fixed at construction. Only Value,
 * typed as object, can be reassigned afterwards, so callers must cast it to the type they expect.
 */
using Assistant.Data.Dtos.AbstractMetadata;

namespace Assistant.Data.Entities.AbstractMetadata
{
    public abstract class BaseMetadataSectionPropertyEntity
    {
        protected BaseMetadataSectionPropertyEntity (string name, string type, string label, object value)
        {
            Name = name;
            Type = type;
            Label = label;
            Value = value;
        }

        public string Name { get; }

        public string Type { get; }

        public string Label { get; }

        public object Value { get; set; }
    }
}
