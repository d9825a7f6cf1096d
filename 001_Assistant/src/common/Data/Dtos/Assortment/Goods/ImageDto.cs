/*
 * Single image reference carried as a path string under the JSON key path.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class ImageDto
    {
        [JsonProperty("path")]
        public string Path { get; set; }
    }
}
