/*
 * Attribute that holds a fixed description string, found wherever DescriptionAttribute is looked
 * up.
 */
using System.ComponentModel;

namespace Assistant.Attributes
{
    public class DescriptionAsStringAttribute : DescriptionAttribute
    {
        public DescriptionAsStringAttribute(string descriptionAsString)
        {
            Description = descriptionAsString;
        }

        /// <summary>
        /// Get-only override, so the text cannot change after construction.
        /// </summary>
        public override string Description { get; }
    }
}
