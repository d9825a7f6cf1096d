/*
 * Immutable base for a labelled section whose properties all share one TProperty type derived from
 * BaseMetadataSectionPropertyEntity. Label and property list are set only in the constructor.
 */
using System.Collections.Immutable;
using Assistant.Data.Dtos.AbstractMetadata;

namespace Assistant.Data.Entities.AbstractMetadata
{
    public abstract class BaseMetadataCategorySectionEntity<TProperty> where TProperty : BaseMetadataSectionPropertyEntity
    {
        protected BaseMetadataCategorySectionEntity(string label, IImmutableList<TProperty> properties)
        {
            Label = label;
            Properties = properties;
        }
        
        public string Label { get; }

        public IImmutableList<TProperty> Properties { get; }
    }
}
