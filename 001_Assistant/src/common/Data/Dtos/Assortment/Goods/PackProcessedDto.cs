using Assistant.Data.Enums;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    /// <summary>
    /// ProductDto maps GoodFlag under packType; here the key is goodFlag.
    /// </summary>
    public class PackProcessedDto
    {
        [JsonProperty("goodFlag")]
        public GoodFlag GoodFlag { get; set; } // Ассортиментный признак

        [JsonProperty("packQuantity")]
        public decimal PackQuantity { get; set; } // Число упаковок в секции

        [JsonProperty("packFactor")]
        public decimal PackFactor { get; set; } // Кратность упаковки в секции
    }
}
