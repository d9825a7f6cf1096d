/*
 * Immutable base for a labelled metadata category. Its generic constraints force every section to
 * hold the same TProperty type that the category declares. Label and Sections are assigned once in
 * the constructor and have no setters.
 */
using System.Collections.Immutable;
using Assistant.Data.Dtos.AbstractMetadata;

namespace Assistant.Data.Entities.AbstractMetadata
{
    public abstract class BaseMetadataCategoryEntity<TSection, TProperty>
        where TSection : BaseMetadataCategorySectionEntity<TProperty>
        where TProperty : BaseMetadataSectionPropertyEntity
    {
        protected BaseMetadataCategoryEntity (string label, IImmutableList<TSection> sections)
        {
            Label = label;
            Sections = sections;
        }

        public string Label { get; }

        public IImmutableList<TSection> Sections { get; }
    }
}
