/*
 * One selectable value for a section property, with an object id, a name and a settable discount
 * and description.
 */
namespace Assistant.Data.Entities.Documents.Services.Metadata
{
    public class SectionPropertyValueEntity
    {
        public SectionPropertyValueEntity(object id, string name)
        {
            Id = id;
            Name = name;
        }

        public object Id { get; }
        public string Name { get; }
        public int Discount { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Returns Name, so string conversion shows the name alone.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
