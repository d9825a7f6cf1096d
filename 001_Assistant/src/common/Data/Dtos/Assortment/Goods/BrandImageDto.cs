/*
 * JSON shape of a brand image: file details plus a link string, each bound to a fixed key.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class BrandImageDto
    {
        [JsonProperty("file")]
        public FileDto File { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }
    }
}
