/*
 * Dimension and weight record for one part of a good, keyed by serviceGoodDimensionId and goodId
 * together with part and partPackId. Weights are doubles named in kilograms, while length, width
 * and height are whole ints whose unit this class does not fix. Every field is non-nullable, so an
 * absent key reads as 0 or false.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.Delivery;

public class WdcUpdateDto
{
    [JsonProperty("serviceGoodDimensionId")]
    public long ServiceGoodDimensionId { get; set; }

    [JsonProperty("goodId")] public long GoodId { get; set; }
    [JsonProperty("part")] public int Part { get; set; }
    [JsonProperty("partPackId")] public long PartPackId { get; set; }
    [JsonProperty("weightNetKg")] public double WeightNetKg { get; set; }
    [JsonProperty("weightGrossKg")] public double WeightGrossKg { get; set; }
    [JsonProperty("length")] public int Length { get; set; }
    [JsonProperty("width")] public int Width { get; set; }
    [JsonProperty("height")] public int Height { get; set; }
    [JsonProperty("isManual")] public bool IsManual { get; set; }
    [JsonProperty("repackingFactor")] public long RepackingFactor { get; set; }
    [JsonProperty("stackingFactor")] public long StackingFactor { get; set; }
}
