/*
 * Describes one allowed value of a property, with id, name, description and an optional discount
 * read from "discountPercentage".
 */
namespace Assistant.Data.Dtos.Documents.Services.Metadata
{
    public class SectionPropertyValueDto
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { set; get; }

        [Newtonsoft.Json.JsonProperty("discountPercentage")]
        public int? Discount { get; set; }
    }
}
