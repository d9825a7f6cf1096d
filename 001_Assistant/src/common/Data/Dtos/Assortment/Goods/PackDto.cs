/*
 * Packaging unit of a good: ids, short and full names, the NameEdi and NameTax variants, a tax
 * code, a pack group id and a decimal Multiplier. IsInteger is only a flag here; nothing in this
 * type enforces whole quantities.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class PackDto
    {
        [JsonProperty("id")]
        public long  Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("isInteger")]
        public bool IsInteger { get; set; }

        /// <summary>
        /// EskkCode is an int, so a JSON number outside the int range fails deserialization.
        /// </summary>
        [JsonProperty("eskkCode")]
        public int EskkCode { get; set; }

        [JsonProperty("nameEdi")]
        public string NameEdi { get; set; }

        [JsonProperty("nameTax")]
        public string NameTax { get; set; }

        [JsonProperty("taxCode")]
        public string TaxCode { get; set; }

        [JsonProperty("packGroupId")]
        public long PackGroupId { get; set; }

        [JsonProperty("multiplier")]
        public decimal Multiplier { get; set; }
    }
}
