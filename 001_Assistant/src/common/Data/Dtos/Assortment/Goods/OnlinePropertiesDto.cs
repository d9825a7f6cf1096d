/*
 * Online catalogue view of a product: identity, nullable current and old prices, descriptive text,
 * a brand image, an image list and grouped display properties. It nests BrandImageDto, ImageDto
 * and PropertiesDto, which lead down through DisplayPropertyDto and GroupPropertyDto to
 * PropertyValueDto.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class OnlinePropertiesDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a missing or null price stays null instead of becoming 0.
        /// </summary>
        [JsonProperty("price")]
        public decimal? Price { get; set; }

        [JsonProperty("oldPrice")]
        public decimal? OldPrice { get; set; }

        [JsonProperty("article")]
        public string Article { get; set; }

        [JsonProperty("redLine")]
        public string RedLine { get; set; }

        [JsonProperty("detailText")]
        public string DetailText { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("brand")]
        public string Brand { get; set; }

        [JsonProperty("sectionName")]
        public string SectionName { get; set; }

        [JsonProperty("previewPicture")]
        public string PreviewPicture { get; set; }

        [JsonProperty("brandImage")]
        public BrandImageDto BrandImage { get; set; }

        [JsonProperty("images")]
        public IList<ImageDto> Images { get; set; }

        [JsonProperty("properties")]
        public PropertiesDto Properties { get; set; }
    }
}
