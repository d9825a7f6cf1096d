/*
 * Describes one field of a services category section: base data (name, type, label, value) plus
 * optional required and length limits, a disabled flag, a group id, a list of choice values,
 * scopes, an input type and extra parameters.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Assistant.Data.Entities.AbstractMetadata;
using Assistant.Data.Enums.Services;

namespace Assistant.Data.Entities.Documents.Services.Metadata
{
    public class SectionPropertyEntity : BaseMetadataSectionPropertyEntity
    {
        /// <summary>
        /// Label comes before type in this constructor's parameters, but the base call passes name,
        /// type, label, value, so the two are reordered here.
        /// </summary>
        public SectionPropertyEntity(
            string name, 
            string label, 
            string type, 
            bool? required, 
            int? length,
            object value, 
            bool disabled, 
            string groupId, 
            List<SectionPropertyValueEntity> values,
            IImmutableList<ServicesScope> scopes,
            PropertyInputType inputType, 
            PropertyParametersEntity parameters) : base(name, type, label, value)
        {
            Required = required;
            Length = length;
            Disabled = disabled;
            GroupId = groupId;
            Values = values;
            Scopes = scopes;
            // Every property starts visible; IsVisible and Disabled can both change later, unlike
            // the other members.
            IsVisible = true;
            InputType = inputType;
            Parameters = parameters;
        }

        public bool? Required { get; }

        public int? Length { get; }

        public List<SectionPropertyValueEntity> Values { get; }
        
        public string GroupId { get; }

        public IImmutableList<ServicesScope> Scopes { get; }

        public bool IsVisible { get; set; }

        public bool Disabled { get; set; }

        public PropertyInputType InputType { get; }
        
        public PropertyParametersEntity Parameters { get; }
    }
}
