/*
 * Describes one line of an assembly task: service and good dimension ids, articul and good name,
 * and quantity. It also holds the pack id and name, part number, sizes and weights. Volume,
 * repacking and stacking factors, a manual flag and the sell pack name complete it.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

/// <summary>
/// Сборочное задание
/// </summary>
public class ServicesWdcDto
{
    [JsonProperty("serviceGoodDimensionId")]
    public long ServiceGoodDimensionId { get; set; }

    [JsonProperty("goodDimensionId")]
    public long GoodDimensionId { get; set; }

    [JsonProperty("articul")]
    public string Articul { set; get; }

    [JsonProperty("goodName")]
    public string GoodName { set; get; }

    [JsonProperty("goodId")]
    public long GoodId { set; get; }

    [JsonProperty("quantity")]
    public decimal Quantity { set; get; }

    [JsonProperty("partPackId")]
    public long PartPackId { set; get; }

    [JsonProperty("packName")]
    public string PackName { set; get; }

    [JsonProperty("goodPart")]
    public int GoodPart { set; get; }

    /// <summary>
    /// Sizes are ints, weights double and volume decimal, so calculations across them need
    /// conversions between these types.
    /// </summary>
    [JsonProperty("height")]
    public int Height { set; get; }

    [JsonProperty("width")]
    public int Width { set; get; }

    [JsonProperty("length")]
    public int Length { set; get; }

    [JsonProperty("weightNetKg")]
    public double WeightNetKg { set; get; }

    [JsonProperty("weightGrossKg")]
    public double WeightGrossKg { set; get; }

    [JsonProperty("volume")]
    public decimal Volume { get; set; }

    [JsonProperty("repackingFactor")]
    public int RepackingFactor { get; set; }

    [JsonProperty("stackingFactor")]
    public int StackingFactor { get; set; }

    [JsonProperty("isManual")]
    public bool IsManual { get; set; }

    [JsonProperty("sellPackName")]
    public string SellPackName { set; get; }
}
