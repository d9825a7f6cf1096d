/*
 * Describes an image file's source string plus width, height and size as ints; missing numeric
 * keys deserialize as zero.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class FileDto
    {
        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("width")]
        public int Width { get; set; }

        [JsonProperty("height")]
        public int Height { get; set; }

        [JsonProperty("size")]
        public int Size { get; set; }
    }
}
