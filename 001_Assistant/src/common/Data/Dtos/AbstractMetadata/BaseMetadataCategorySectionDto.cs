/*
 * Middle level of the metadata tree: a labelled section holding an array of property DTOs of the
 * subclass's chosen type.
 */
namespace Assistant.Data.Dtos.AbstractMetadata
{
    public abstract class BaseMetadataCategorySectionDto<TProperty>
        where TProperty : BaseMetadataSectionPropertyDto
    {
        public string Label { get; set; }
        
        public TProperty[] Properties { get; set; }
    }
}
