/*
 * Services metadata category: the base class takes the label and sections, and this class adds a
 * typed category id, a description and a list of condition rules.
 */
using System.Collections.Immutable;
using Assistant.Data.Entities.AbstractMetadata;
using Assistant.Data.Enums.Services;

namespace Assistant.Data.Entities.Documents.Services.Metadata
{
    public class CategoryEntity : BaseMetadataCategoryEntity<CategorySectionEntity, SectionPropertyEntity>
    {
        public CategoryEntity(ServicesCreateCategoryType id,
            string label,
            string description,
            IImmutableList<CategorySectionEntity> sections,
            IImmutableList<CategoryConditionEntity> conditions) : base(label, sections)
        {
            Id = id;
            Description = description;
            Conditions = conditions;
        }

        public ServicesCreateCategoryType Id { get; }
        public string Description { get; }

        /// <summary>
        /// Conditions is an immutable list, so its entries cannot be added or removed through this
        /// property.
        /// </summary>
        public IImmutableList<CategoryConditionEntity> Conditions { get; }
        
    }
}
