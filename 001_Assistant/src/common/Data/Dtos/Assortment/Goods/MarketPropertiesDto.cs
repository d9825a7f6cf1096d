/*
 * Per-market figures for a product: price, rest, reserve and bonus as decimals, a unit and unit
 * id, plus department, place, producer and reference text. Every property maps to a fixed
 * camelCase JSON key, so renaming a C# property does not change the wire format, but changing a
 * JsonProperty string does.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods;

public class MarketPropertiesDto
{
    [JsonProperty("marketId")]
    public long MarketId { get; set; }
    [JsonProperty("price")]
    public decimal Price { get; set; }
    [JsonProperty("unit")]
    public string Unit { get; set; }
    [JsonProperty("unitId")]
    public long UnitId { get; set; }
    [JsonProperty("rest")]
    public decimal Rest { get; set; }
    [JsonProperty("departmentCode")]
    public string DepartmentCode { get; set; }
    [JsonProperty("departmentName")]
    public string DepartmentName { get; set; }
    [JsonProperty("subDepartmentName")]
    public string SubDepartmentName { get; set; }
    [JsonProperty("reference")]
    public string Reference { get; set; }
    [JsonProperty("place")]
    public string Place { get; set; }
    [JsonProperty("producer")]
    public string Producer { get; set; }
    [JsonProperty("reserve")]
    public decimal Reserve { get; set; }
    [JsonProperty("bonus")]
    public decimal Bonus { get; set; }
}
