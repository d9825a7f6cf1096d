/*
 * Price label format returned for a company, with deleted and preferred flags; its Id is a long,
 * unlike the Guid key of DefaultPriceTagFormat.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.PriceLabels
{
    public class PriceLabelFormatDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("companyId")]
        public long CompanyId { get; set; }

        [JsonProperty("isDeleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("isPreferred")]
        public bool IsPreferred { get; set; }
    }
}
