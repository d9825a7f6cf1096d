/*
 * Leaf of the metadata tree: one named property with a type string, a label and a Value typed as
 * object.
 */
namespace Assistant.Data.Dtos.AbstractMetadata
{
    public abstract class BaseMetadataSectionPropertyDto
    {
        public string Name { get; set; }
        
        public string Type { get; set; }
        
        public string Label { get; set; }
        
        public object Value { get; set; }
    }
}
