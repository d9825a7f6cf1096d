/*
 * One section of a services category, passing its label and properties to the base and adding a
 * name, numeric id, delivery-type interval groups, an expandable flag and scopes, plus two mutable
 * display flags.
 */
using System.Collections.Immutable;
using Assistant.Data.Entities.AbstractMetadata;
using Assistant.Data.Entities.Documents.Services.Delivery.Intervals;
using Assistant.Data.Enums.Services;

namespace Assistant.Data.Entities.Documents.Services.Metadata
{
    public class CategorySectionEntity : BaseMetadataCategorySectionEntity<SectionPropertyEntity>
    {
        public CategorySectionEntity(string name,
            int id,
            string label,
            IImmutableList<SectionPropertyEntity> properties,
            DeliveryTypeIntervalsEntity[] intervals,
            bool expandable,
            IImmutableList<ServicesScope> scopes) : base(label, properties)
        {
            Name = name;
            Id = id;
            Expandable = expandable;
            Scopes = scopes;
            Intervals = intervals;
            // Sections start visible; IsExpanded is never set here and so starts false.
            IsVisible = true;
        }

        public string Name { get; }
        public int Id { get; }

        public bool Expandable { get; }

        public DeliveryTypeIntervalsEntity[] Intervals { get; }
        public IImmutableList<ServicesScope> Scopes { get; }

        /// <summary>
        /// IsExpanded and IsVisible are the only settable members, so these flags can change after
        /// construction while the rest of the section stays fixed.
        /// </summary>
        public bool IsExpanded { get; set; }
        
        public bool IsVisible { get; set; }
    }
}
